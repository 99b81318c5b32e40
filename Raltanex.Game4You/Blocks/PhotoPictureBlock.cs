using System;
using System.Collections.Generic;
using System.Linq;
using Raltanex.Game4You.Common.Enums;
using Raltanex.Game4You.GameObjects;
using Raltanex.Game4You.Logic;
using Microsoft.Xna.Framework.Graphics;
using Raltanex.Utils;

namespace Raltanex.Game4You.Blocks
{
	/// <summary>
	/// Creates random photos of pictures around the castle
	/// </summary>
	public class PhotoPictureBlock : Block
	{
		/// <summary>
		/// Takes the horizontal walls of parentBlock as single-picture spots and the walls of its
		/// WallsBlock as group spots; pictures are used in list order, so the caller's order
		/// decides which texture lands where.
		/// </summary>
		public PhotoPictureBlock(Microsoft.Xna.Framework.Game game, RandomBuildingBlock parentBlock, 
		                         List<Texture2D> pictures, EnumsConst.ExteriorType exteriorType)
		{
			this.game = game;
			
			ExteriorType = exteriorType;
			
			// Only DownTop and LeftRight walls qualify; walls with other orientations never
			// get a picture.
			List<WallGameObject> wallsRandom = parentBlock.GameObjects.Where(go =>
                go is WallGameObject && (((WallGameObject)go).Orientation == EnumsConst.WallOrientation.LeftRight
                                     || ((WallGameObject)go).Orientation == EnumsConst.WallOrientation.DownTop))
                                              			.Select(go => (WallGameObject)go).ToList();
			
			List<WallGameObject> wallsRandomChosen = new List<WallGameObject>();
			
			// Doors are matched by index into parentBlock.GameObjects, so this relies on
			// DoorsNeighbourIndices holding indices into that same list.
			wallsRandom = wallsRandom.Where( wall =>
                !parentBlock.DoorsNeighbourIndices.Contains(parentBlock.GameObjects.IndexOf(wall))).ToList();
			
			RandomWallsBlock wallsBlock = parentBlock.WallsBlock;

            // Without a WallsBlock the list stays empty and every leftover picture falls to case
            // 0.
            if (wallsBlock != null)
            {
                wallsRandomChosen = wallsBlock.GameObjects.Where(go => go is WallGameObject && (((WallGameObject)go).Orientation == EnumsConst.WallOrientation.LeftRight
                         || ((WallGameObject)go).Orientation == EnumsConst.WallOrientation.DownTop))
                                        			.Select(go => (WallGameObject)go).ToList();
            }
			
			//Shuffle walls
            ArrayTools.Shuffle(rnd, wallsRandom);
            ArrayTools.Shuffle(rnd, wallsRandomChosen);
            
			//How many walls on the first floor will have pictures
			int photoCount = rnd.Next(wallsRandom.Count / 4, wallsRandom.Count / 3);
			
			//If too many, fix it
			if(photoCount > pictures.Count)
			{
				photoCount = pictures.Count;
			}
			
			//Add photos with one picture each
			for(int i = 0; i < photoCount; i++)
			{
				PhotoPictureGameObject photoGO = new PhotoPictureGameObject(game, wallsRandom[i],
				                                                            new Texture2D[]{pictures[i]}, 
				                                                             EnumsConst.ExteriorType.InDoor, parentBlock.contentProfile);
				GameObjects.Add(photoGO);
			}
			
			//From now on there is less pictures than before
			pictures = pictures.GetRange(photoCount, pictures.Count - photoCount);
			
			//We have something yet
			if(pictures.Count > 0)
			{
				switch(wallsRandomChosen.Count)
				{
					  //No chosen walls, put all remaining pictures on the last random wall
				      case 0:
                           {
			                   // If no wall survives the door filter, wallsRandom is empty and
			                   // the pictures are left out.
			                   if (wallsRandom.Count > 0)
			                       GameObjects.Add(new PhotoPictureGameObject(game, wallsRandom.Last(), 
			                                                              pictures.ToArray(),
                                                    			   	EnumsConst.ExteriorType.InDoor, 
                                                              		parentBlock.contentProfile));
					    	   break;
                           }
					//One photo in random wall
			          case 1:
                           {
                                var isRight = rnd.Next(0, 100) > 50;
                                GameObjects.Add(new PhotoPictureGameObject(game, isRight, wallsRandomChosen.First(), 
			                                         pictures.ToArray(),
                                                     EnumsConst.ExteriorType.InDoor, 
                                                     parentBlock.contentProfile));
					    	break;
                           }
					//Build in random way
					  
			          default:
                           {
			                   //Generate random sizes of photocases in randomly chosen walls
			                   RandomSizeGroup[] sizeGroups = RandomSizeGroup.GenerateRandomSizeGroups(1, wallsRandomChosen.Count - 1,
			                                                                                           1, pictures.Count);
			                   int index = 0;
			                   //For each group of pictures
			                   foreach(RandomSizeGroup currentGroup in sizeGroups)
			                   {
						           // A group that would run past the remaining pictures is skipped
						           // and the loop carries on with the next one.
						           if(index + currentGroup.Size <= pictures.Count)
						           {
							           // The wall is taken from the front and then removed, so no
							           // two groups share a wall.
							           GameObjects.Add(new PhotoPictureGameObject(game, wallsRandomChosen.First(), 
							                                                                pictures.GetRange(index, currentGroup.Size).ToArray(),
							                                                                 EnumsConst.ExteriorType.InDoor, 
							                                                                 parentBlock.contentProfile));
							           index += currentGroup.Size;
							           wallsRandomChosen.RemoveAt(0);
						           }
			                   }
			
			                   //Once again, we have pictures YET
			                   if(index < pictures.Count)
			                   {
						            // Everything not placed in a group goes on one wall, the last
						            // one still unused.
						            GameObjects.Add(new PhotoPictureGameObject(game, wallsRandomChosen.Last(), 
			                                           				pictures.GetRange(index, pictures.Count - index).ToArray(), 
                                                     					EnumsConst.ExteriorType.InDoor ,
                                                     					parentBlock.contentProfile));
					    	   } //end if
					           break;
                           }
				} //end switch
			}
		}
	}
}
