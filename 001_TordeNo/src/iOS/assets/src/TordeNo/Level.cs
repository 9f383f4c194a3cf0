/*
 * Builds a playable level from a gzip-compressed KML map and can save and restore its changing
 * state. loadMap first reads the cell grid, then builds navigation, then dispatches each map
 * object into the fixed-size object and enemy arrays, then reads the visibility sectors and
 * finally the rail paths. objectDispatcher is the single place where a map entry becomes an item,
 * an enemy, a light or a change to a cell. The sector locator maps each grid cell to its sector
 * for visibility queries. The tombstone methods write out positions, visibility, enemy state and
 * paths, and read them back by matching object and enemy IDs against a level already loaded from
 * the same map.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

using Snippets;

namespace TordeNo
{
    /// <summary>
    /// Owns a row-major grid of cells plus flat arrays of objects and enemies, and counts the
    /// coins, enemies, hostages and secrets that the map places.
    /// </summary>
    public class Level
    {
        /// <summary>
        /// Capacity of enemyList; when every slot is taken, new enemies are silently not stored.
        /// </summary>
        private const int MaxEnemies=256;
		/// <summary>
		/// Capacity of objectList; addToObjectList silently drops objects once all 1024 slots are
		/// used.
		/// </summary>
		private const int MaxObjects=1024;

		/// <summary>
		/// Grid size; it starts at 64 and loadMap replaces it with the map's values before the grid
		/// is reallocated.
		/// </summary>
		private int width;
		private int height;
        /// <summary>
        /// Cell (x,y) is stored at x+y*width, so in a 64-wide map (3,2) is at index 131; slots the
        /// map never fills stay null.
        /// </summary>
        private Cell[] levelData;

        /// <summary>
        /// Slots can be null anywhere; loading a tombstone compacts the live objects to the front
        /// in the order they were saved.
        /// </summary>
        public GameObject[] objectList = new GameObject[MaxObjects];
		public GenericEnemy[] enemyList = new GenericEnemy[MaxEnemies];
		public RailPath[] pathList;
        /// <summary>
        /// Cells whose state can change during play (doors, switches, wall frames, fake walls);
        /// only these cells are written to a tombstone.
        /// </summary>
        public List<Cell> activeCellList = new List<Cell>();

        /// <summary>
        /// sectorList is ordered by Sector.index; sectorLocatorData holds one entry per grid cell
        /// with the sector covering it, or null.
        /// </summary>
        public Sector[] sectorList;
		public Sector[] sectorLocatorData;
		
		public Vector2 startPosition;
		public Direction4Ways startDirection;
		
		/// <summary>
		/// Incremented by objectDispatcher, so every dispatch of an entry, clones included, raises
		/// nEnemies.
		/// </summary>
		public int nCoins,nEnemies,nHostages,nSecrets;

		/// <summary>
		/// Sum of the grid positions of the placed objects and enemies; see the end of
		/// objectDispatcher for the formula.
		/// </summary>
		public int checksum;

        /// <summary>
        /// Allocates an empty 64x64 grid so getCellAt works before any map is loaded.
        /// </summary>
        public Level()
        {
			width=64;
			height=64;
			levelData=new Cell[width*height];
		}

		public int getWidth()	{	return width;	}
		public int getHeight()	{	return height;	}

        /// <summary>
        /// Returns null both for coordinates outside the grid and for in-range slots the map left
        /// empty.
        /// </summary>
        public Cell getCellAt(int x, int y)
        {
			if(x<0 || x>=width)
				return null;
			if(y<0 || y>=height)
				return null;
            return levelData[x+y*width];
        }

		/// <summary>
		/// Ignores null cells and out-of-range coordinates; otherwise it overwrites the cell's own
		/// x and y, so a cell always matches its slot.
		/// </summary>
		public void setCellAt(int x,int y,Cell cell)
		{
			if(cell==null)
				return;
			if(x<0 || x>=width)
				return;
			if(y<0 || y>=height)
				return;
			cell.x=x;
			cell.y=y;
			levelData[x+y*width]=cell;
		}

		/// <summary>
		/// Reallocates the grid with the current width and height, so loadMap must read those
		/// first. Missing attributes default to position 0,0 and -1 indices; a duplicate position
		/// replaces the earlier cell.
		/// </summary>
		private void loadFromCellList(KMLTree cellList)
		{
			levelData=new Cell[width*height];

			List<KMLTree> listOfCells=cellList.findAll("cell");
			foreach (KMLTree cellTree in listOfCells)
			{
				Cell cell=new Cell();
				cell.x		=cellTree.getInt("x",0);
				cell.y		=cellTree.getInt("y",0);
				cell.wallIndex		=cellTree.getInt("wall",-1);
				cell.floorIndex		=cellTree.getInt("floor",-1);
				cell.ceilIndex		=cellTree.getInt("ceil",-1);
				setCellAt(cell.x,cell.y,cell);
			}
		}

		//! Whether the map of a city's level ships with the game.
		public static bool mapShips(int nCity, int nLevel)
		{
			// For example city 3, level 2 gives "maps/003/2.zmp"; the city number is padded to
			// three digits.
			return FileIO.contentFileExists(string.Format("maps/{0:000}/{1}.zmp", nCity, nLevel));
		}

		public bool loadMap(String fn)
		{
			// A local file is tried first, so it takes priority over the content file of the same
			// name.
			MemoryStream fileMS=FileIO.readLocalFile(fn);
			if(fileMS==null){
				fileMS=FileIO.readContentFile(fn);
				if(fileMS==null)
				return false;
			}	
			// The returned stream replaces fileMS; the KML parser reads the decompressed bytes.
			fileMS=GZipTools.getDecompressedStream(fileMS,false);

			// Reset global object IDs
			GameObject.nextObjectID=0;
			GenericEnemy.nextEnemyID=0;

			KMLTree tree=KMLTree.createKMLTree(fileMS);
			// Each missing section returns false right away, and the steps before it have already
			// run, so the level can be left partly loaded.
			if(tree==null)
				return false;
			KMLTree levelInfo=tree.getSubtree("levelInfo");
			if(levelInfo==null)	return false;
			
			activeCellList.Clear();

			nCoins=0;
			nEnemies=0;
			nSecrets=0;
			nHostages=0;
			g.partida.nEnemiesGenerated=0;

			checksum=0;

			// Both fall back to 64 when the map gives no size.
			width		 = levelInfo.getInt("width",64);
			height		 = levelInfo.getInt("height",64);

			KMLTree cellList=levelInfo.getSubtree("cellList");
			if(cellList==null)	return false;
			loadFromCellList(cellList);

			// Navigation is built from the cell grid alone, before any object is dispatched or any
			// door changes a cell.
			Navigation.createNavigationMap(this);

			KMLTree objectList=levelInfo.getSubtree("objList");
			if(objectList==null)return false;
			loadFromObjectList(objectList);

			// Load visibility computations data
			KMLTree visibilityData=tree.getSubtree("vc");
			// Unlike the other sections, "vc" is read from the root tree and not from levelInfo.
			if(visibilityData==null)return false;
			loadVisibilityData(visibilityData);

			// Load path data
			KMLTree pathList=levelInfo.getSubtree("pathList");
			// The path section is optional; a missing one gives an empty pathList rather than a
			// failure.
			loadPathList(pathList);

			Navigation.updateObstructedConnections();
			return true;
		}

		/// <summary>
		/// Hostages and null are never cloned; every other enemy may be.
		/// </summary>
		private bool isClonableEnemy(GenericEnemy ge)
		{
			if(ge==null)
				return false;
			if(ge is HostageEnemy)
				return false;
			return true;
		}


		private void clearObjectList()
		{
			for(int i=0;i<objectList.Length;i++)
				objectList[i]=null;
		}

		/// <summary>
		/// Puts the object in the first free slot, or drops it when the array is full.
		/// </summary>
		private void addToObjectList(GameObject obj)
		{
			for(int i=0;i<objectList.Length;i++)
			{
				if(objectList[i]==null)
				{
					objectList[i]=obj;
					return;
				}
			}

		}

		/// <summary>
		/// Creates every map object, optionally adds hidden wandering clones of enemies, then moves
		/// nearby pickups into enemy inventories and gives troopers and mummies extra ammo.
		/// </summary>
		private bool loadFromObjectList(KMLTree objectListTree)
		{
			int randomlyGenerated=0;
			int nonClonable=0;
			float	clonableRatio=0;

			// These arrays have five entries, so they are indexed by g.partida.dificultat and only
			// values 0 to 4 are valid.
			int[] trooperAmmoLevelsShells = new int[] {  5, 5, 4, 3, 2};
			int[] trooperAmmoLevelsClips = new int[] { 15,15,12,10, 8};
			int[] mummyAmmoLevels= new int[] { 4, 3, 3, 2, 2 };

			// Only difficulties 3 and 4 get clones, at 0.25 and 0.50; rail mode then scales the
			// ratio, for example 0.50 becomes 0.10.
			if(g.partida.dificultat==3)
				clonableRatio=0.25f;
			if(g.partida.dificultat==4)
				clonableRatio=0.50f;
			if(g.partida.nCity==0 && g.partida.nLevel==0)	// No clones in the tutorial
				clonableRatio=0;
			if(pcfg.railModeVersion)
				clonableRatio*=0.2f;

			clearObjectList();

            List<KMLTree> objListTree = objectListTree.findAll("obj");
			foreach (KMLTree objTree in objListTree)
			{
				int type=objTree.getInt("type",-1);

				String[] pos=	objTree.getString("position","0;0").Split(';');
				// A position without exactly one ';' skips the whole entry.
				if(pos.Length!=2) continue;
				Vector2 position=new Vector2(cpp.atof(pos[0]),cpp.atof(pos[1]));
				bool visible	=objTree.getBool("visible",false);

				GenericEnemy ge;

				objectDispatcher((GameObjectEnum)type,position,visible,objTree,out ge);

				if(ge!=null)
				{
					if(isClonableEnemy(ge))
					{
						// Ratio of clones made so far to the stored enemies that are not clones.
						// With 9 enemies stored and 2 clones it is 2/7, about 0.29, so no clone is
						// made at 0.25. The first enemy gives 0/1, which is below any positive
						// ratio, so it is cloned.
						float currentRatio=(float)randomlyGenerated/(float)(enemyList.Count(e=>e!=null)-randomlyGenerated);
						if(currentRatio<clonableRatio)
						{
							// Spawn a clone of the enemy as a wandering mob
							objectDispatcher((GameObjectEnum)type,position,visible,objTree,out ge);

							ge.wanderingMob=true;
							randomlyGenerated++;
						}
					}
					else
					{
						nonClonable++;
					}
				}

			}

			// Look for items and weapons in the proximity of enemies.
			// They then will be generated by the generated enemies
			foreach (GenericEnemy ge in enemyList)
			{
				if(ge==null)
					continue;

				// Search all objects picked and add them to the enemy inventory
				foreach(GameObject go in objectList)
				{
					// A null slot fails the IPickable test, so empty slots are skipped. Hidden
					// pickups stay in objectList and are also added to the enemy's inventory.
					if(go is IPickable)
						if(!(go is FloorSecret))
						if(!(go is FloorTriggerObject))
						if(Collisions.rectangleCollision(ge.getGamePosition(),go.getGamePosition()))
					{
						go.visible=false;
						ge.maleta.Add(go);
					}

				}

				// Add ammo for Trooper and MummyEnemy

				if(ge is TrooperEnemy)	// we need to generate ammo!
				{
					AmmoPlusObject app;

					if(ge.type==GameObjectEnum.Trooper0)
					{
						app=new AmmoPlusObject();
						app.ammoPlusWeapon[(int)WeaponType.Escopeta]=trooperAmmoLevelsShells[g.partida.dificultat];
						app.addWeaponToInventory=WeaponType.Escopeta;
						app.setStaticSpriteRectangle(ItemGfx.escopeta);
						app.scale=1.4f;
						app.visible=false;
					}
					else
					{
						app=new AmmoPlusObject();
						app.ammoPlusWeapon[(int)WeaponType.Metralleta]=trooperAmmoLevelsClips[g.partida.dificultat];
						app.addWeaponToInventory=WeaponType.Metralleta;
						app.setStaticSpriteRectangle(ItemGfx.metralleta);
						app.scale=0.9f;
						app.visible=false;

					}
					// The ammo goes into objectList hidden as well as into the inventory, so it is
					// saved and restored with the other objects.
					addToObjectList(app);
					ge.maleta.Add(app);
				}

				// Mummies get machine-gun ammo only, with no weapon added to the inventory.
				if(ge is MummyEnemy)	// we need to generate ammo!
				{

					AmmoPlusObject app=new AmmoPlusObject();
					app.ammoPlusWeapon[(int)WeaponType.Metralleta]=mummyAmmoLevels[g.partida.dificultat];
					app.setStaticSpriteRectangle(ItemGfx.clip5);
					app.scale=1.6f;
					app.visible=false;
					addToObjectList(app);
					ge.maleta.Add(app);
				}
			}

			return true;
		}

		/// <summary>
		/// A node's speed is the last positive "nspd" seen, starting at 1.0. The value carries over
		/// from node to node and from path to path, so nodes with nspd 0, 2, 0 get speeds 1, 2, 2.
		/// </summary>
		private void loadPathList(KMLTree tree)
		{
			float referenceSpeed=1.0f;
			List<RailPath> new_pathList=new List<RailPath>();

			if(tree==null)
			{
				this.pathList=new_pathList.ToArray();
				return;
			}
			List<KMLTree> pathList=tree.findAll("path");
			foreach (KMLTree path_n in pathList)
			{
				RailPath new_path=new RailPath();
				new_path.name=path_n.getString("nm",null);
				List<RailNode> new_nodeList=new List<RailNode>();

				List<KMLTree> nodeList=path_n.findAll("node");
				foreach (KMLTree node_n in nodeList)
				{
					RailNode node=new RailNode(new_path);
					node.pos.X=node_n.getFloat("x",0);
					node.pos.Y=node_n.getFloat("y",0);
					node.stopOrGo=node_n.getInt("sog",0);
					node.text=node_n.getString("txt",null);
					float tmpspeed=node_n.getFloat("nspd",0);
					if(tmpspeed>0)
						referenceSpeed=tmpspeed;
					// When "int" is missing the node uses linear interpolation.
					node.interpolationMode=(NodeInterpolationMode)node_n.getInt("int",(int)NodeInterpolationMode.Linear);
					node.speed=referenceSpeed;
					new_nodeList.Add(node);
				}
				new_path.nodeList=new_nodeList.ToArray();
				// postprocess runs only after nodeList is set, since it works on the finished node
				// array.
				new_path.postprocess();
				new_pathList.Add(new_path);
			}
			this.pathList=new_pathList.ToArray();
		}

		/// <summary>
		/// Works in two passes because a sector's visible list can name sectors that come later in
		/// the file. All sectors are created first and the lists are resolved afterwards.
		/// </summary>
		private void loadVisibilityData(KMLTree visibilityData)
		{

			List<KMLTree> listOfSectors= visibilityData.findAll("sector");

			List<Sector> new_sectorList=new List<Sector>();

			for(int j=0;j<listOfSectors.Count;j++)
			{
				// "pos" is "x1 y1 x2 y2" separated by spaces; a missing value gives a zero-sized
				// sector at 0,0.
				string[] pos=listOfSectors[j].getString("pos","0 0 0 0").Split(' ');
				Sector sector=new Sector();
				sector.x1=cpp.atoi(pos[0]);
				sector.y1=cpp.atoi(pos[1]);
				sector.x2=cpp.atoi(pos[2]);
				sector.y2=cpp.atoi(pos[3]);
				sector.index	=j;
				if(sector.index!=new_sectorList.Count)
					throw new Exception("Weird error");
				new_sectorList.Add(sector);
			}


			for(int j=0;j<listOfSectors.Count;j++)
			{
				// Empty tokens, from doubled spaces or a missing list, are skipped; a number
				// outside the sector range throws.
				string[] vlist=listOfSectors[j].getString("vList","").Split(' ');
				List<Sector> vl_sectors=new List<Sector> ();
				for(int k=0;k<vlist.Length;k++)
				{
					if(vlist[k].Length==0)
						continue;
					int sectorNr=cpp.atoi(vlist[k]);
					vl_sectors.Add(new_sectorList[sectorNr]);
				}
				new_sectorList[j].visibleArray=vl_sectors.ToArray();
			}


			sectorList=new_sectorList.ToArray();

			// Needs width and height from this load, because the locator uses the same indexing as
			// the grid.
			computeSectorLocator();

		}

		/// <summary>
		/// Each sector covers the half-open range x1 to x2-1 and y1 to y2-1, so a sector with pos 2
		/// 3 5 4 covers cells (2,3), (3,3) and (4,3). Where sectors overlap, the later one wins,
		/// and cells no sector covers stay null.
		/// </summary>
		private void computeSectorLocator()
		{
			sectorLocatorData=new Sector[width*height];
			foreach(Sector sector in sectorList)
			{
				for(int j=sector.y1;j<sector.y2;j++)
					for(int i=sector.x1;i<sector.x2;i++)
						sectorLocatorData[i+j*width]=sector;
			}
		}

		public Sector getSectorAt(float _x,float _y)
		{
			// The cast truncates toward zero, so -0.5 becomes 0 and maps to column 0 and not to
			// null.
			int x=(int)_x;	// Can use an integer trunc
			int y=(int)_y;
			if(x<0 || x>=width)
				return null;
			if(y<0 || y>=height)
				return null;
			return sectorLocatorData[x+y*width];
		}

		/// <summary>
		/// Unlike the locator, these bounds are inclusive, so a point exactly on x2 or y2 still
		/// counts as inside.
		/// </summary>
		public bool isPointInsideVisibleSector(Sector sector,float x,float y)
		{
			for(int j=0;j<sector.visibleArray.Length;j++)
			{
				if(x<sector.visibleArray[j].x1)
					continue;
				if(x>sector.visibleArray[j].x2)
					continue;
				if(y<sector.visibleArray[j].y1)
					continue;
				if(y>sector.visibleArray[j].y2)
					continue;
				return true;
			}
			return false;
		}

		/// <summary>
		/// Looks up sector2 in sector1's visible list, after swapping them when sector1's list is
		/// longer by more than 2. The answer matches either order only when the visibility lists
		/// are symmetric.
		/// </summary>
		public bool isSectorVisibleFrom(Sector sector1,Sector sector2)
		{
			if(sector1==null)
				return false;
			if(sector2==null)
				return false;
			if(sector1.visibleArray.Length>sector2.visibleArray.Length+2)
			{
				// Swap sectors, to optimize searches.
				Sector t=sector1; sector1=sector2; sector2=t;
			}
			for(int j=0;j<sector1.visibleArray.Length;j++)
			{
				if(sector1.visibleArray[j]==sector2)
					return true;
			}
			return false;
		}


		/// <summary>
		/// Expects "x;y"; a string without ';' throws when the second part is read.
		/// </summary>
		private Vector2 stringToVector2(string str)	// @ex: "2.5;3.5"
		{
			string[] pos2=str.Split(';');
			return new Vector2(
				cpp.atof(pos2[0]),
				cpp.atof(pos2[1]));
		}

		private bool isValidNearbyWall(Cell other)
		{
			if(other==null)
				return false;
			if(other.wallIndex == -1)
				return false;
			return true;
		}

		/// <summary>
		/// Checks up, down, left, then right, and returns the first neighbour's wallIndex that is
		/// not -1; wall texture 1 is the fallback.
		/// </summary>
		private int getNearbyWall(Cell cell)
		{
			Cell other;
			other=g.level.getCellAt(cell.x,cell.y-1);
			if(isValidNearbyWall(other))	// Up
				return other.wallIndex;
			other=g.level.getCellAt(cell.x,cell.y+1);
			if(isValidNearbyWall(other))	// Down
				return other.wallIndex;
				
			other=g.level.getCellAt(cell.x-1,cell.y);
			if(isValidNearbyWall(other))	// Left
				return other.wallIndex;
			other=g.level.getCellAt(cell.x+1,cell.y);
			if(isValidNearbyWall(other))	// Right
				return other.wallIndex;
			return 1;	// There is no way to determine the wall texture from near cells
		}

		// it's a very long and boring function.
		private void objectDispatcher(GameObjectEnum type,Vector2 pos,bool visible,KMLTree tree,out GenericEnemy addedEnemy)
		{
			GameObject addedObject=null;
			GenericEnemy addedEnemyBuff=null;

			// Common variables accross the switch test
			SwitchObject targetSwitch;
			Cell targetCell=null;
			EnemyGenerator generator;
			string direction;
			Vector2 targetPos;
			// Light strength shared by all four candle colours.
			float smallLightPower=3.0f;
			addedEnemy=null;

			switch(type)
			{
			// Creates no object; it only records where and facing which way the player starts.
			case GameObjectEnum.PlayerStart:
				startPosition=pos;
				direction=  tree.getString("startDirection","Up");
				startDirection=(Direction4Ways)GTools.getEnumValueFromString(typeof(Direction4Ways),direction);
				break;

			case GameObjectEnum.MediPack25:
			{
				MediPackObject obj=new MediPackObject();
				addedObject=obj;
				obj.healthPlus=25;
				obj.setStaticSpriteRectangle(ItemGfx.medipack1);
			}	break;

			case GameObjectEnum.MediPack10:
			{
				MediPackObject obj=new MediPackObject();
				addedObject=obj;
				obj.healthPlus=10;
				obj.setStaticSpriteRectangle(ItemGfx.medipack2);
				addedObject.scale=4.0f;
			}	break;

			case GameObjectEnum.MediPack1:
			{
				MediPackObject obj=new MediPackObject();
				addedObject=obj;
				obj.healthPlus=1;
				obj.setStaticSpriteRectangle(ItemGfx.medipack2);
				addedObject.scale=2.0f;
			}	break;



			// Both armor types produce the same 25-point pickup.
			case GameObjectEnum.Armor1:
			case GameObjectEnum.Armor2:
			{
				ArmorPlusObject obj=new ArmorPlusObject();
				addedObject=obj;
				obj.armorPlus=25;
				obj.armorMax=200;
				obj.setStaticSpriteRectangle(ItemGfx.armor1);
				addedObject.scale=6.0f;
			}	break;

			case GameObjectEnum.ArmorTonic1:
			{
				ArmorPlusObject obj=new ArmorPlusObject();
				addedObject=obj;
				obj.armorPlus=1;
				obj.armorMax=200;
				obj.setStaticSpriteRectangle(ItemGfx.armor1);
				addedObject.scale=3.0f;
			}	break;

			case GameObjectEnum.Coin1:
			{
				MoneyObject obj=new MoneyObject();
				addedObject=obj;
				obj.moneyPlus=1;
				obj.setStaticSpriteRectangle(ItemGfx.coin0);
				nCoins++;
				addedObject.scale=0.75f;	
			}	break;

			case GameObjectEnum.Column0:
			{
				DecorativeObjectHittable obj=new DecorativeObjectHittable();
				addedObject=obj;
				obj.setStaticSpriteRectangle(ItemGfx.column0);
				obj.radii=0.07f;	// minimal radii for collisions
				obj.scale=2.55f;
			} break;

			case GameObjectEnum.Tree0:
			{
				DecorativeObject obj=new DecorativeObject();
				addedObject=obj;
				obj.setStaticSpriteRectangle(ItemGfx.tree0);
				obj.radii=0.15f;	// minimal radii for collisions
				obj.scale=2.7f;
			} break;

			case GameObjectEnum.Estanteria:
			{
				OldDrawerObject obj=new OldDrawerObject();
				addedObject=obj;
				obj.model3D=g.model.estanteria;
				obj.radii=0.25f;
				obj.position=pos;
				obj.decideDirection();
			} break;

			case GameObjectEnum.Televisio:
			{
				DecorativeObject obj=new DecorativeObject();
				addedObject=obj;
				obj.setStaticSpriteRectangle(ItemGfx.television);
				obj.radii=0.25f;
			} break;


			case GameObjectEnum.WallFrame:
				// The frame is a sticker on an existing cell; a frame that another object has
				// already stickered is left alone, but the cell is still marked active.
				targetCell=getCellAt((int)pos.X,(int)pos.Y);
				if(targetCell==null)
					throw new Exception("Error: wall frame without cell");
				if(targetCell.sticker==Sticker.None)
				{
					int n=tree.getInt("picture number",0);
					// Picture numbers 1 and 2 pick their own frame, and any other value gives
					// frame 0.
					switch(n)
					{
						case 1: targetCell.sticker=Sticker.WallFrame1; break;
						case 2: targetCell.sticker=Sticker.WallFrame2; break;
						default: targetCell.sticker=Sticker.WallFrame0; break;
					}
				}
				break;

			case GameObjectEnum.Barrel1:
			{
				BarrelObject obj=new BarrelObject();
				addedObject=obj;
				obj.setStaticSpriteRectangle(ItemGfx.barrel1_0);
				obj.radii=0.15f;	// minimal radii for collisions
				addedObject.scale=2.0f;
			} break;

			case GameObjectEnum.Clip5:
			{
				AmmoPlusObject obj=new AmmoPlusObject();
				addedObject=obj;
				obj.ammoPlusWeapon[(int)WeaponType.Metralleta]=5;
				obj.setStaticSpriteRectangle(ItemGfx.clip5);
				addedObject.scale=1.6f;
			}	break;

			case GameObjectEnum.Rocket1:
			{
				AmmoPlusObject obj=new AmmoPlusObject();
				addedObject=obj;
				obj.ammoPlusWeapon[(int)WeaponType.MissileLauncher]=1;
				obj.setStaticSpriteRectangle(ItemGfx.rocket1);
				addedObject.scale=4.0f;
			}	break;

			// All three map types give the same shotgun pickup with 4 shells.
			case GameObjectEnum.Shell4:
			case GameObjectEnum.Escopeta:
			case GameObjectEnum.Shell20:
			{
				AmmoPlusObject obj=new AmmoPlusObject();
				addedObject=obj;
				obj.ammoPlusWeapon[(int)WeaponType.Escopeta]=4;
				obj.addWeaponToInventory=WeaponType.Escopeta;
				obj.setStaticSpriteRectangle(ItemGfx.escopeta);
				addedObject.scale=1.4f;
			}	break;

			case GameObjectEnum.Metralleta:
			case GameObjectEnum.Clip25:
			{
				AmmoPlusObject obj=new AmmoPlusObject();
				addedObject=obj;
				obj.ammoPlusWeapon[(int)WeaponType.Metralleta]=20;
				obj.addWeaponToInventory=WeaponType.Metralleta;
				obj.setStaticSpriteRectangle(ItemGfx.metralleta);
				addedObject.scale=0.9f;
			}	break;

			case GameObjectEnum.MissileLauncher:
			{
				AmmoPlusObject obj=new AmmoPlusObject();
				addedObject=obj;
				obj.ammoPlusWeapon[(int)WeaponType.MissileLauncher]=5;
				obj.addWeaponToInventory=WeaponType.MissileLauncher;
				obj.setStaticSpriteRectangle(ItemGfx.missileLauncher);
				addedObject.scale=1.1f;

			}	break;

			case GameObjectEnum.Zombie0:
			{
				// The text direction is turned into a Direction4Ways value and then into a vector
				// for the enemy's facing.
				direction=tree.getString("initial direction","Up");
				Vector2 dir=GTools.getVectorFromDirection4W((Direction4Ways)GTools.getEnumValueFromString(typeof(Direction4Ways),direction));
				addedEnemyBuff=EnemyGenerationHelper.createZombie0(pos,dir);
				addedEnemyBuff.deaf=tree.getBool("deaf",false);
				addedEnemyBuff.staticTracking=tree.getBool("static tracking",false);
				addedEnemyBuff.wanderingMob=tree.getBool("wandering",false);
				nEnemies++;
			}	break;

			case GameObjectEnum.Mummy0:
			{
				direction=tree.getString("initial direction","Up");
				Vector2 dir=GTools.getVectorFromDirection4W((Direction4Ways)GTools.getEnumValueFromString(typeof(Direction4Ways),direction));
				addedEnemyBuff=EnemyGenerationHelper.createMummy0(pos,dir);
				addedEnemyBuff.deaf=tree.getBool("deaf",false);
				addedEnemyBuff.staticTracking=tree.getBool("static tracking",false);
				addedEnemyBuff.wanderingMob=tree.getBool("wandering",false);
				nEnemies++;
			}	break;

			case GameObjectEnum.Trooper0:
			{
				direction=tree.getString("initial direction","Up");
				Vector2 dir=GTools.getVectorFromDirection4W((Direction4Ways)GTools.getEnumValueFromString(typeof(Direction4Ways),direction));
				addedEnemyBuff=EnemyGenerationHelper.createTrooper0(pos,dir);
				// Troopers get a fixed base hp scaled by the difficulty multiplier.
				addedEnemyBuff.hp=80.0f*GTools.getEnemyHpMultiplier();
				addedEnemyBuff.deaf=tree.getBool("deaf",false);
				addedEnemyBuff.staticTracking=tree.getBool("static tracking",false);
				addedEnemyBuff.wanderingMob=tree.getBool("wandering",false);
				nEnemies++;
			}	break;

			case GameObjectEnum.Trooper1:
			{
				direction=tree.getString("initial direction","Up");
				Vector2 dir=GTools.getVectorFromDirection4W((Direction4Ways)GTools.getEnumValueFromString(typeof(Direction4Ways),direction));
				addedEnemyBuff=EnemyGenerationHelper.createTrooper1(pos,dir);
				addedEnemyBuff.hp=70.0f*GTools.getEnemyHpMultiplier();
				addedEnemyBuff.deaf=tree.getBool("deaf",false);
				addedEnemyBuff.staticTracking=tree.getBool("static tracking",false);
				addedEnemyBuff.wanderingMob=tree.getBool("wandering",false);
				nEnemies++;
			}	break;

			case GameObjectEnum.Hostage0:
			{
				direction=tree.getString("initial direction","Up");
				Vector2 dir=GTools.getVectorFromDirection4W((Direction4Ways)GTools.getEnumValueFromString(typeof(Direction4Ways),direction));
				addedEnemyBuff=EnemyGenerationHelper.createHostage0(pos,dir);
				// Hostages count in nHostages and not in nEnemies.
				addedEnemyBuff.hp=1.0f/1000.0f;	// Small quantity... for OBV CALCULATIONS
				nHostages++;
			}	break;

			case GameObjectEnum.Zombie0Generator:
			case GameObjectEnum.Mummy0Generator:
			{
				addedObject=generator=new EnemyGenerator();
				// A stored 0 is treated like a missing value, so the defaults are 4 active spawns
				// and a ratio of 10.
				generator.maxActiveSpawns=tree.getInt("max active spawns",4);
				if(generator.maxActiveSpawns==0)
					generator.maxActiveSpawns=4;
				generator.spawnRatio=tree.getFloat("spawn ratio",10);
				if(generator.spawnRatio==0)
					generator.spawnRatio=10.0f;
				generator.isWaveLauncher=tree.getBool("wave launcher",false);
				if(type==GameObjectEnum.Zombie0Generator)
					generator.model3D=g.model.zombieGeneratorModel;
				else
					generator.model3D=g.model.mummyGeneratorModel;
				// Generators add to nEnemies even though they are stored as objects.
				nEnemies++;
			}	break;

			case GameObjectEnum.UnlockedDoor:
			{
				addedObject=new DoorObject(DoorType.Unlocked);
				// insertDoor throws when no cell lies under the door, and it turns the cell into a
				// see-through wall that holds the door.
				targetCell=insertDoor(pos,Sticker.Door0,addedObject);
			}	break;

			case GameObjectEnum.SwitchLockedDoor0:
			{
				addedObject=new DoorObject(DoorType.LockedBySwitch);
				targetCell=insertDoor(pos,Sticker.Door0,addedObject);
			}	break;

			case GameObjectEnum.KeyLockedDoor0:
			{
				addedObject=new DoorObject(DoorType.LockedByYellowKey);
				targetCell=insertDoor(pos,Sticker.DoorYellowLock,addedObject);
			}	break;

			case GameObjectEnum.KeyLockedDoor1:
			{
				addedObject=new DoorObject(DoorType.LockedByBlueKey);
				targetCell=insertDoor(pos,Sticker.DoorBlueLock,addedObject);
			}	break;

			case GameObjectEnum.KeyLockedDoor2:
			{
				addedObject=new DoorObject(DoorType.LockedByRedKey);
				targetCell=insertDoor(pos,Sticker.DoorRedLock,addedObject);
			}	break;

			case GameObjectEnum.Switch:
				{
					addedObject=targetSwitch=new SwitchObject();
					// The switch is a sticker on an existing wall cell, and its two targets
					// default to -1;-1.
					targetCell=getCellAt((int)pos.X,(int)pos.Y);
					if(targetCell==null)
						throw new Exception("Error: switch without cell");
					targetCell.sticker=Sticker.Switch0Off;
					targetCell.relatedObject=targetSwitch;

					targetPos=stringToVector2( tree.getString("Switch target","-1;-1") );
					targetSwitch.setTarget(0,targetPos);
					targetPos=stringToVector2( tree.getString("Switch target 2","-1;-1") );
					targetSwitch.setTarget(1,targetPos);
				}
				break;

			case GameObjectEnum.FloorTrigger:
				{
					FloorTriggerObject obj=new FloorTriggerObject();
					addedObject=obj;
					targetPos=stringToVector2( tree.getString("trigger target" ,"-1;-1") );
					obj.setTarget(0,targetPos);
					targetPos=stringToVector2( tree.getString("trigger target 2" ,"-1;-1") );
					obj.setTarget(1,targetPos);
				}	break;

			case GameObjectEnum.FloorSecret:
				{
					addedObject=new FloorSecret();
					nSecrets++;
					// Only cells already marked transparent are flagged, so this sees only doors
					// and fake walls dispatched earlier in the file.
					setCellSecretsNearby(pos);
				}	break;

			case GameObjectEnum.KeyYellow:
				{
					KeyObject obj=new KeyObject(0);
					addedObject=obj;
					obj.setStaticSpriteRectangle(ItemGfx.key0);
					obj.scale=6.0f;
				} break;

			case GameObjectEnum.KeyBlue:
				{
					KeyObject obj=new KeyObject(1);
					addedObject=obj;
					obj.setStaticSpriteRectangle(ItemGfx.key1);
					obj.scale=6.0f;
				} break;

			case GameObjectEnum.KeyRed:
				{
					KeyObject obj=new KeyObject(2);
					addedObject=obj;
					obj.setStaticSpriteRectangle(ItemGfx.key2);
					obj.scale=6f;
				} break;

			case GameObjectEnum.CeilingLight0:
				{
					LightObject obj=new LightObject();
					addedObject=obj;
					obj.model3D=g.model.ceilingLight;
					// A negative radius marks the light as unable to collide with the player.
					obj.radii=-1;	// Can not collide with player!
					LightCompute.addLight(pos,Color.White,6.0f);
				} break;
			case GameObjectEnum.Candle1:
				{
					DecorativeObject obj=new DecorativeObject();
					addedObject=obj;
					obj.setStaticSpriteRectangle(ItemGfx.candle1);
					obj.scale=1.9f;
					LightCompute.addLight(pos,new Color(32,32,255),smallLightPower);
				} break;
			case GameObjectEnum.Candle2:
				{
					DecorativeObject obj=new DecorativeObject();
					addedObject=obj;
					obj.setStaticSpriteRectangle(ItemGfx.candle2);
					obj.scale=1.9f;
					LightCompute.addLight(pos,new Color(255,32,32),smallLightPower);
				} break;
			case GameObjectEnum.Candle3:
				{
					DecorativeObject obj=new DecorativeObject();
					addedObject=obj;
					obj.setStaticSpriteRectangle(ItemGfx.candle3);
					obj.scale=1.9f;
					LightCompute.addLight(pos,new Color(32,255,32),smallLightPower);
				} break;

			case GameObjectEnum.Candle4:
				{
					DecorativeObject obj=new DecorativeObject();
					addedObject=obj;
					obj.setStaticSpriteRectangle(ItemGfx.candle4);
					obj.scale=1.9f;
					LightCompute.addLight(pos,new Color(255,255,32),smallLightPower);
				} break;
			case GameObjectEnum.FakeUnlockedWall:
				{
					targetCell=getCellAt((int)pos.X,(int)pos.Y);
					// When no cell is stored at the position, a new cell is made and added to
					// activeCellList only; it is never placed in the grid, so getCellAt still
					// returns null there.
					if(targetCell==null)	// FakeWall is not always over a level's cell
					{
						Cell fakeWallCell=new Cell();
						fakeWallCell.x=(int)pos.X;
						fakeWallCell.y=(int)pos.Y;
						targetCell=fakeWallCell;
					}
					// The fake wall copies the texture of a neighbouring wall so it looks like the
					// walls around it.
					targetCell.wallIndex=getNearbyWall(targetCell);
					targetCell.transparentCell=true;
					targetCell.relatedObject=new FakeWall(FakeWallType.RevealSecret);
					nSecrets++;
					targetCell.secretCell=true;
				}	break;
			case GameObjectEnum.FakeLockedWall:
				{
					targetCell=getCellAt((int)pos.X,(int)pos.Y);
					if(targetCell==null)	// FakeWall is not always over a level's cell
					{
						Cell fakeWallCell=new Cell();
						fakeWallCell.x=(int)pos.X;
						fakeWallCell.y=(int)pos.Y;
						targetCell=fakeWallCell;
					}
					targetCell.wallIndex=getNearbyWall(targetCell);
					targetCell.transparentCell=true;
					targetCell.relatedObject=new FakeWall(FakeWallType.Locked);
				}	break;
			case GameObjectEnum.GameFlowControl:
				{
					GameFlowControl obj=new GameFlowControl();
					addedObject=obj;
					obj.newIndex=tree.getInt("newIndex",-1);
				}	break;

			case GameObjectEnum.StairsUp:
				{
					StairsObject obj=new StairsObject();
					addedObject=obj;
					obj.model3D=g.model.stairs;
					direction=  tree.getString("direction","Up");
					obj.direction=(Direction4Ways)GTools.getEnumValueFromString(typeof(Direction4Ways),direction);
					obj.isUpstairs=true;
					obj.radii=0.5f;
				} break;

			case GameObjectEnum.StairsDown:
				{
					StairsObject obj=new StairsObject();
					addedObject=obj;
					obj.model3D=g.model.stairs;
					direction=  tree.getString("direction","Up");
					obj.direction=(Direction4Ways)GTools.getEnumValueFromString(typeof(Direction4Ways),direction);
					obj.isUpstairs=false;
					obj.radii=0.4f;	// -10 px.. ensures higher stair collisions
				} break;


			} // switch 


			// Cells changed by any case are tracked, so several entries on one cell add it more
			// than once.
			if(targetCell!=null)
			{
				activeCellList.Add(targetCell);
			}
			if(addedObject!=null)
			{
				addedObject.type=type;
				addedObject.position=pos;
				addedObject.lastPosition=addedObject.position;
				addedObject.visible=visible;
				addToObjectList(addedObject);
				// An object at (3.5, 2.2) adds 3+2*64 = 131. An enemy there adds 131<<12 = 536576,
				// which keeps enemy positions apart from object positions.
				checksum+=(int)addedObject.position.X+(int)addedObject.position.Y*64;
			}
			if(addedEnemyBuff!=null)
			{
				addedEnemyBuff.position=pos;
				addedEnemyBuff.lastPosition=pos;
				addedEnemy=addedEnemyBuff;

				// The enemy goes in the first free slot. When the array is full it is not stored,
				// but addedEnemy and the checksum are still set.
				for(int i=0;i<enemyList.Length;i++)
				{
					if(enemyList[i]==null)
					{
						enemyList[i]=addedEnemyBuff;
						break;
					}
				}
				checksum+=((int)addedEnemyBuff.position.X+(int)addedEnemyBuff.position.Y*64)<<12;
			}
		}

		/// <summary>
		/// Same first-free-slot rule as the enemy case in objectDispatcher; the enemy is dropped
		/// when all slots are used.
		/// </summary>
		public void addToEnemyList(GenericEnemy enemy)
		{
			for(int i=0;i<enemyList.Length;i++)
			{
				if(enemyList[i]==null)
				{
					enemyList[i]=enemy;
					return;
				}
			}
		}

		private Cell insertDoor(Vector2 pos,Sticker stickerType,GameObject go)
		{
			// Doors need a real grid cell, and the exception message gives the truncated position.
			Cell cell=getCellAt((int)pos.X,(int)pos.Y);
			if(cell==null)
				throw new Exception(string.Format("Error: door without cell {0},{1}",(int)pos.X,(int)pos.Y));
			cell.sticker=stickerType;
			cell.wallIndex=getNearbyWall(cell);
			cell.transparentCell=true;
			cell.relatedObject=go as DoorObject;
			return cell;
		}

		/// <summary>
		/// Marks the 3x3 block around the position, centre included, skipping cells outside the
		/// grid and cells that are not transparent.
		/// </summary>
		private void setCellSecretsNearby(Vector2 pos)
		{
			int x=(int)pos.X;
			int y=(int)pos.Y;
			Cell cell;
			for(int j=-1;j<=1;j++)
				for(int i=-1;i<=1;i++)
				{
					cell=getCellAt(x+i,y+j);
					if(cell==null)	continue;	// Check for NULL
					if(cell.transparentCell==false)	continue; // a transparent cell
					cell.secretCell=true;
				}
		}

		/// <summary>
		/// Linear search; returns the first live object with the ID, or null.
		/// </summary>
		private GameObject getObjectByID(int id)
		{
			if(objectList==null)
				return null;
			for(int i=0;i<objectList.Length;i++)
				if(objectList[i]!=null)
					if(objectList[i].objectID==id)
						return objectList[i];
			return null;
		}

		private GenericEnemy getEnemyByID(int id)
		{
			for(int i=0;i<enemyList.Length;i++)
				if(enemyList[i]!=null)
					if(enemyList[i].enemyID==id)
						return enemyList[i];
			return null;
		}


		/// <summary>
		/// Writes active cells as "x;y;alpha", adding the sticker number only when a switch is on.
		/// Objects are written as "id;x;y;visible". Enemies go in nested records, and paths are
		/// written to a separate writer and stored as one binary property.
		/// </summary>
		public void saveTombstone(KMLWriter kml)
		{
			kml.writeProperty("level");
			{
				kml.incTabLevel();
				kml.writeProperty("activeCellList");
				{
					kml.incTabLevel();
					foreach(Cell cell in activeCellList)
					{
						string cd=string.Format(cpp.format,"{0};{1};{2}",  cell.x, cell.y, cell.wallAlpha);
						if(cell.sticker==Sticker.Switch0On)
							cd+=string.Format(cpp.format,";{0}",  (int)cell.sticker);
						kml.writeProperty("cell", cd );
					}
					kml.decTabLevel();
				}
				kml.writeProperty("/activeCellList");
				kml.writeProperty("objList");
				{
					kml.incTabLevel();
					foreach(GameObject go in objectList)
					{
						if(go==null) continue;

						kml.writeProperty("obj", string.Format(cpp.format, "{0};{1};{2};{3}",go.objectID, go.position.X, go.position.Y,go.visible));
					}
					kml.decTabLevel();
				}
				kml.writeProperty("/objList");
				kml.writeProperty("enemyList");
				{
					kml.incTabLevel();
					foreach(GenericEnemy ge in enemyList)
					{
						if(ge==null) continue;
						tombstoneSaveEnemy(kml,ge);
					}
					kml.decTabLevel();
				}
				kml.writeProperty("/enemyList");

				KMLWriter kmlPathList=new KMLWriter();
				foreach(RailPath rp in pathList)
				{
					tombstoneSavePath(kmlPathList,rp);
				}
				// The path list is embedded as raw bytes, which tombstoneProcessPathList parses
				// back into a KML tree.
				kml.writeBinaryProperty("pathList",kmlPathList.getMemoryStream().ToArray());

				kml.decTabLevel();
			}
			kml.writeProperty("/level");
		}


		private void tombstoneSaveEnemy(KMLWriter kml, GenericEnemy enemy)
		{
			if(enemy==null)
				return;
			kml.writeProperty("enemy");
			{
				kml.incTabLevel();
				kml.writeProperty("id",		(int)enemy.enemyID);
				kml.writeProperty("type",	(int)enemy.type);
				kml.writeProperty("pos",string.Format(cpp.format,"{0};{1}",enemy.position.X,enemy.position.Y));
				kml.writeProperty("dir",string.Format(cpp.format,"{0};{1}",enemy.direction.X,enemy.direction.Y));
				kml.writeProperty("hp" ,string.Format(cpp.format,"{0}",enemy.hp));
				kml.writeProperty("tgtPlayer" ,enemy.targetedPlayer);
				kml.writeProperty("status" ,(int)enemy.getStatus());
				// The spawn source is written only when set; the reader treats a missing one as
				// -1.
				if(enemy.spawnedFromObject!=-1)
					kml.writeProperty("spawn",enemy.spawnedFromObject);

				kml.decTabLevel();
			}
			kml.writeProperty("/enemy");
		}

		private void tombstoneSavePath(KMLWriter kml, RailPath path)
		{
			kml.incTabLevel("path");
			{
				kml.writeProperty("nm",path.name);
				// Each node is written as a serialized value under "nd", which
				// tombstoneProcessPathList reads back with getSerializedValue.
				foreach(RailNode node in path.nodeList)
					kml.writeSerializedProperty("nd",node);
				kml.decTabLevel();
			}
		}

		/// <summary>
		/// Reads section headers until "/level". Any read status other than None, or a section
		/// handler that fails, makes the whole load return false.
		/// </summary>
		public bool loadTombstone(KMLReader kml)
		{
			while(true)
			{
				string header;
				if(kml.readHeader(out header)!=KMLReaderStatus.None)
					return false;
				switch(header)
				{
				case "/level":
					return true;
				case "activeCellList":
					if(tombstoneProcessActiveCellList(kml)==false)
						return false;
					break;
				case "objList":
					if(tombstoneProcessObjectList(kml)==false)
						return false;
					break;
				case "enemyList":
					if(tombstoneProcessEnemyList(kml)==false)
						return false;
					break;
				case "pathList":
					if(tombstoneProcessPathList(kml)==false)
						return false;
					break;
				}
			}
		}

		/// <summary>
		/// Cells in the save are matched by position against the current active list and moved to a
		/// new list. A saved sticker number also clears the cell's related object. Cells that were
		/// active but not saved stay in origCellList and are reset after the loop.
		/// </summary>
		public bool tombstoneProcessActiveCellList(KMLReader kml)
		{
			string header;
			List<Cell> origCellList=activeCellList;
			activeCellList=new List<Cell>();
			while(true)
			{
				if(kml.readHeader(out header)!=KMLReaderStatus.None)
					return false;
				if(header=="/activeCellList")
					break;
				if(header=="cell")
				{
					string[] items=kml.readString().Split(';');
					int x=cpp.atoi(items[0]);
					int y=cpp.atoi(items[1]);
					int alpha=cpp.atoi(items[2]);
					int extra=-1;
					if(items.Length>3)
						extra=cpp.atoi(items[3]);
					int i;
					for(i=0;i<origCellList.Count;i++)
					{
						if(origCellList[i].x==x && origCellList[i].y==y)
						{
							origCellList[i].wallAlpha=alpha;
							if(extra!=-1)
							{
								origCellList[i].sticker=(Sticker)extra;
								origCellList[i].relatedObject=null;
							}

							activeCellList.Add(origCellList[i]);
							origCellList.RemoveAt(i);
							break;
						}
					}
				}
			}
			// A cell no longer listed loses its wall, which opens doors and fake walls that were
			// gone when saving. Fake-wall cells outside the grid are skipped because getCellAt
			// returns null for them.
			for(int i=0;i<origCellList.Count;i++)	// Reset all obsolete cells
			{
				Cell c=getCellAt(origCellList[i].x,origCellList[i].y);
				if(c!=null)
				{
					c.wallIndex=-1;
					c.wallAlpha=0;
				}
			}
			return true;
		}

		/// <summary>
		/// Restores the position and visibility of objects found by ID. Objects missing from the
		/// save are dropped, and the rest are packed to the front in the saved order.
		/// </summary>
		public bool tombstoneProcessObjectList(KMLReader kml)
		{
			string header;
			List<GameObject> newList=new List<GameObject>();
			while(true)
			{
				if(kml.readHeader(out header)!=KMLReaderStatus.None)
					return false;
				if(header=="/objList")
					break;
				if(header=="obj")
				{
					string[] data=kml.readString().Split(';');
					int ID=cpp.atoi(data[0]);
					float x=cpp.atof(data[1]);
					float y=cpp.atof(data[2]);
					bool visible=cpp.atob(data[3]);
					GameObject go=getObjectByID(ID);
					if(go!=null)
					{
						go.position=new Vector2(x,y);
						go.visible=visible;
						newList.Add(go);
					}
				}
			}
			int i;
			for(i=0;i<objectList.Length;i++)
				objectList[i]=null;
			for(i=0;i<newList.Count;i++)
				objectList[i]=newList[i];
			return true;
		}

		/// <summary>
		/// Replaces every path with the saved one; nodes that fail to deserialize are left out.
		/// </summary>
		private bool tombstoneProcessPathList(KMLReader kml)
		{
			byte[] data=kml.readBinaryData();
			KMLTree pathTree=KMLTree.createKMLTree(data);
			List<RailPath> newPathList=new List<RailPath>();

			List<KMLTree> pathList=pathTree.findAll("path");
			foreach (KMLTree path_n in pathList)
			{
				RailPath new_path=new RailPath();
				new_path.name=path_n.getString("nm",null);
				List<RailNode> new_nodeList=new List<RailNode>();

				List<KMLTree> nodeList=path_n.findAll("nd");
				foreach (KMLTree node_n in nodeList)
				{
					RailNode node=(RailNode)node_n.getSerializedValue<RailNode>();
					if(node!=null)
						new_nodeList.Add(node);
				}
				new_path.nodeList=new_nodeList.ToArray();
				newPathList.Add(new_path);
				new_path.postprocess();
			}
			this.pathList=newPathList.ToArray();

			return true;
		}


		/// <summary>
		/// The fields read here keep their values from one enemy record to the next; only
		/// spawnedFrom is reset at each "enemy" header. A record missing a field therefore inherits
		/// it from the previous record.
		/// </summary>
		public bool tombstoneProcessEnemyList (KMLReader kml)
		{
			string header;
			int EnemyID=0;
			int type=0;
			int status=0;
			Vector2 position=Vector2.Zero;
			Vector2 direction=Vector2.Zero;
			int spawnedFrom=-1;
			float hp=100.0f;
			bool tgtPlayer=false;

			List<GenericEnemy> newList=new List<GenericEnemy>();
			while(true)
			{
				if(kml.readHeader(out header)!=KMLReaderStatus.None)
					return false;
				if(header=="/enemyList")
					break;
				if(header=="enemy")
				{
					spawnedFrom=-1;
					continue;
				}
				if(header=="/enemy")
				{
					GenericEnemy go=getEnemyByID(EnemyID);
					// An enemy missing from the level is recreated only for Zombie0 and Mummy0 and
					// is then linked to its generator; records of other types are dropped.
					if(go==null)
					{
						if(type==(int)GameObjectEnum.Zombie0)
						{
							go=EnemyGenerationHelper.createZombie0(position, direction);
						}
						else if(type==(int)GameObjectEnum.Mummy0)
						{
							go=EnemyGenerationHelper.createMummy0(position, direction);
						}
						else continue;
						go.spawnedFromObject=spawnedFrom;
						EnemyGenerator gen=getObjectByID(spawnedFrom) as EnemyGenerator;
						if(gen!=null)
							gen.addEnemyToSpawnedList(go);
					}
					go.position=position;
					go.direction=direction;
					go.hp=hp;
					go.targetedPlayer=tgtPlayer;

					// Waiting and Dead count as still, so a hostage in either state does not head
					// for the exit.
					bool stillStatus=false;
					if(status==(int)EnemyStatus.Waiting)
						stillStatus=true;
					if(status==(int)EnemyStatus.Dead)
						stillStatus=true;


					// hp exactly 0 means dead. Otherwise a hostage that is not still moves to the
					// exit, and an enemy that was targeting the player resumes doing so.
					if(hp==0)
					{
						go.setDeadFromTombstone();
					}
					else if(go is HostageEnemy)
					{
						if(!stillStatus)
							(go as HostageEnemy).goToExit();
					}
					else if(tgtPlayer)
					{
						go.setStatusTargetGameObject(g.player);
					}

					go.setupEnemyAfterTombstone();
					newList.Add(go);
					continue;
				}
				switch(header)
				{
				case "id":
					EnemyID=kml.readInteger();
					break;
				case "pos":
					{
						string[] data=kml.readString().Split(';');
						position=new Vector2(cpp.atof(data[0]),cpp.atof(data[1]));
					}	break;
				case "dir":
					{
						string[] data=kml.readString().Split(';');
						direction=new Vector2(cpp.atof(data[0]),cpp.atof(data[1]));
					}	break;
				case "hp":
					hp=kml.readFloat();
					break;
				case "tgtPlayer":
					tgtPlayer=kml.readBool();
					break;
				case "type":
					type=kml.readInteger();
					break;
				case "status":
					status=kml.readInteger();
					break;
				case "spawn":
					spawnedFrom=kml.readInteger();
					break;
				default:
					kml.skip();
					break;
				}
			}
			// The enemy array is rebuilt from the saved records in order, so enemies left out of
			// the save are removed.
			int i;
			// Reset list of enemies...
			for(i=0;i<enemyList.Length;i++)
				enemyList[i]=null;

			for(i=0;i<newList.Count;i++)
				enemyList[i]=newList[i];
			return true;
		}
    }
}
