namespace Raltanex.Game4You.Common.Types
{
	using System.IO;
	using System.Collections.Generic;
	using Microsoft.Xna.Framework;
	using Microsoft.Xna.Framework.Graphics;

	/// <summary>
	/// Definição dos dados do edificio.
	/// </summary>
	[System.Serializable]
	public class CustomBuildingContentGroup
	{
		private string buildingText;
		private string doorQuestion;
		private string doorAnswer;

		/// <summary>
		/// Obtém ou define o parent
		/// </summary> 
		public WorldContainerData ParentSettings
		{
			get;
			set;
		}

		/// <summary>
		/// Obtém ou define se é um edificio secundário
		/// </summary>
		public bool IsSecondaryBuilding
		{
			get;
			set;
		}

		/// <summary>
		/// Obtém ou define o indice do edificio
		/// </summary> 
		public int BuildingIndex
		{
			get;
			set;
		}

		/// <summary>
		/// Obtém ou define o texto do edificio
		/// </summary>
		public string BuildingText
		{
			get
			{
				return this.buildingText;
			}

			set
			{
				this.buildingText = WorldContainerData.NormalizeText(value);
			}
		}

		/// <summary>
		/// Obtém ou define a pergunta da porta do edificio
		/// </summary>
		public string DoorQuestion
		{
			get
			{
				return this.doorQuestion;
			}

			set
			{
				this.doorQuestion = WorldContainerData.NormalizeText(value);
			}
		}


		/// <summary>
		/// Obtém ou define a resposta da porta do edificio
		/// </summary>
		public string DoorAnswer
		{
			get
			{
				return this.doorAnswer;
			}

			set
			{
				this.doorAnswer = WorldContainerData.NormalizeText(value);
			}
		}


		/// <summary>
		/// Obtém ou define o caminho da música do edificio
		/// </summary>
        public string SongPath
        {
            get;
            set;
        }

		/// <summary>
		/// Obtém ou define a a lista das texturas para o edificio dentro da cidade
		/// </summary>
		public List<Texture2D> BuildingTextures
		{
			get;
			set;
		}

		/// <summary>
		/// Obtém ou define a a lista das texturas para o edificio dentro da cidade em byte
		/// </summary>
		public List<byte[]> BuildingTexturesData
		{
			get;
			set;
		}

		/// <summary>
		/// Obtém ou define a a lista das texturas para o edificio dentro da cidade com o nome dos arquivos correspondentes
		/// </summary>
		public List<string> BuildingTexturesFiles
		{
			get;
			set;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="CustomBuildingContentGroup"/> class.
		/// </summary> 
		public CustomBuildingContentGroup()
		{
			this.Init();
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="CustomBuildingContentGroup"/> class.
		/// </summary>
		/// <param name="parentSettings">Parent settings.</param> 
		public CustomBuildingContentGroup(WorldContainerData parentSettings)
		{
			this.Init();
			this.ParentSettings = parentSettings;
		}

		/// <summary>
		/// Inicializa as variáveis de controle.
		/// </summary>
		private void Init()
		{
			// Lists start empty so the serialize loop and texture Add never meet null.
			this.BuildingTextures = new List<Texture2D>();
			this.BuildingText = string.Empty;
            this.SongPath = string.Empty;
			this.BuildingTexturesData = new List<byte[]>();
			this.BuildingTexturesFiles = new List<string>();
			this.DoorQuestion = string.Empty;
			this.DoorAnswer = string.Empty;
		}

		/// <summary>
		/// Serializes to the specified binary writer.
		/// </summary>
		/// <param name="bw">Binary writer.</param>
		public void SerializeToBinaryWriter(BinaryWriter bw)
		{
			// Field order here must match Deserialize exactly. The stream has no tags, so changing
			// one side shifts every later read.
			bw.Write(this.BuildingIndex);
			bw.Write(this.IsSecondaryBuilding);
			bw.Write(this.buildingText);
			bw.Write(this.doorQuestion);
			bw.Write(this.doorAnswer);

            // The song block is its length, then its extension, then its bytes. A length of 0 is
            // the only marker for no song, and then neither extension nor bytes follow.
            if (!string.IsNullOrEmpty(this.SongPath))
            {
				var song = File.ReadAllBytes(this.SongPath);
						
				bw.Write(song.Length);
				bw.Write(Path.GetExtension(this.SongPath));
				bw.Write(song);
            }
            else
            {
                bw.Write(0);
            }

			// The texture count comes first, then each texture as length-prefixed bytes. The raw
			// bytes in BuildingTexturesData are what get stored, not BuildingTextures.
			bw.Write(this.BuildingTexturesData.Count);

			foreach (byte[] buildingTexture in this.BuildingTexturesData)
			{
				bw.Write(buildingTexture.Length);
				bw.Write(buildingTexture);
			}
		}

		/// <summary>
		/// Deserializes the specified binary reader.
		/// </summary>
		/// <param name="game">Game.</param>
		/// <param name="br">Br.</param>
		public void Deserialize(Game game, BinaryReader br)
		{
			this.BuildingIndex = br.ReadInt32();
			this.IsSecondaryBuilding = br.ReadBoolean();
			this.buildingText = br.ReadString();
			this.doorQuestion = br.ReadString();
			this.doorAnswer = br.ReadString();
			// If the length is not positive, no extension or bytes are read, mirroring the 0
			// written for no song.
			var songLength = br.ReadInt32();
            
            if (songLength > 0)
            {
				var songExtension = Path.GetExtension(br.ReadString());
				var songBytes = br.ReadBytes(songLength);
				// This needs ParentSettings, so build with the constructor that takes it. The
				// file is named by building index: index 3 with ".mp3" gives "3.mp3" in
				// Game4YouFolder, and WriteAllBytes replaces any file already there.
				this.SongPath = Path.Combine(this.ParentSettings.Game4YouFolder, this.BuildingIndex.ToString() + songExtension);

				if(!Directory.Exists(this.ParentSettings.Game4YouFolder))
				{
					Directory.CreateDirectory(this.ParentSettings.Game4YouFolder);
				}

				File.WriteAllBytes(this.SongPath, songBytes);
            }

			// Textures are decoded into BuildingTextures and appended to whatever the list already
			// holds. BuildingTexturesData is not filled here.
			var texturesCount = br.ReadInt32();

			for (int i = 0; i < texturesCount; i++)
			{
				int textureLength = br.ReadInt32();
				using (var stream = new MemoryStream(br.ReadBytes(textureLength)))
				{
					// Decoding needs the game's GraphicsDevice, which is why Deserialize takes a
					// Game.
					this.BuildingTextures.Add(Texture2D.FromStream(game.GraphicsDevice, stream));
				}
			}       
		}
	}
}
