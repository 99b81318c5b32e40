// Stand-in for XNA's ContentManager, written for this program: loads assets from files under RootDirectory
// (<name>.png, .wav, .spritefont); models and effects are empty stand-ins.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Xml.Linq;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;

namespace Microsoft.Xna.Framework.Content
{
    public class ContentManager
    {
        readonly Dictionary<string, object> assets = new Dictionary<string, object>();

        internal ContentManager() { }

        public string RootDirectory { get; set; } = string.Empty;

        public T Load<T>(string assetName)
        {
            if (!assets.TryGetValue(assetName, out object asset))
                assets[assetName] = asset = Read(typeof(T), assetName);
            return (T)asset;
        }

        object Read(Type type, string assetName)
        {
            if (type == typeof(Model))
                return new Model();
            if (type == typeof(Effect))
                return new Effect();
            if (type == typeof(SpriteFont))
            {
                XElement font = XDocument.Load(Find(assetName + ".spritefont")).Root.Element("Asset");
                return new SpriteFont((string)font.Element("FontName"), float.Parse((string)font.Element("Size"), CultureInfo.InvariantCulture),
                    (FontStyle)Enum.Parse(typeof(FontStyle), (string)font.Element("Style")));
            }
            using (Stream stream = File.OpenRead(Find(assetName + (type == typeof(SoundEffect) ? ".wav" : ".png"))))
            {
                if (type == typeof(SoundEffect))
                    return new SoundEffect(stream);
                if (type == typeof(TextureCube))
                {
                    // The .png is decoded only to check that it reads, and the cube returned holds
                    // no image, unlike XNA's, which keeps its faces.
                    Image.FromStream(stream).Dispose();
                    return new TextureCube();
                }
                return new Texture2D(stream);
            }
        }

        // RootDirectory is taken relative to the current directory, else to the program's folder.
        string Find(string fileName)
        {
            foreach (string folder in new[] { Environment.CurrentDirectory, AppDomain.CurrentDomain.BaseDirectory })
            {
                string path = Path.Combine(folder, RootDirectory, fileName);
                if (File.Exists(path))
                    return path;
            }
            // A missing file throws FileNotFoundException here, where XNA's ContentManager throws
            // ContentLoadException.
            throw new FileNotFoundException("Content file not found: " + Path.Combine(RootDirectory, fileName));
        }
    }
}
