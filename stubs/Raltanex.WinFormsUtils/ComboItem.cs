// Stand-in for the maker's Raltanex.WinFormsUtils.ComboItem, written for this program.
namespace Raltanex.WinFormsUtils
{
    /// <summary>A list item: Text is shown, Value is kept (a file's full path).</summary>
    public class ComboItem
    {
        public ComboItem(string text, object value)
        {
            Text = text;
            Value = value;
        }

        public string Text { get; set; }
        public object Value { get; set; }

        public override string ToString()
        {
            return Text;
        }
    }
}
