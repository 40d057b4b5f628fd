/*
 * The core of DataManager: a single Instance, static master tables built from enums when the type
 * is initialized, and views that hand back the live save-data dictionaries of
 * DataRepositoryManager. ItemData and Mission.TableDict go through every enum value once and load
 * their sprites at that point. UserData and Mission.Data return the repository's own dictionary
 * objects, so a change made through them changes the save data directly. SpotDatas lists the
 * mini-games held by each sector of each spot.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Obmelia.PlayScene.CommonUI;
using UnityEngine;

namespace Obmelia.PlayScene
{
    // Master data tables and views of the save data (DataRepositoryManager) for the play scene.
    public partial class DataManager
    {
        public static DataManager Instance { get; } = new();
        public static DataRepositoryManager Repo => DataRepositoryManager.Instance;

        #region Static master data
        public static readonly AccountData Account = new();
        public static readonly MissionData Mission = new();
        /// <summary>
        /// Enum.GetValues returns one entry per name, so two names that share a value would make
        /// ToDictionary throw on the duplicate key; Distinct prevents that.
        /// </summary>
        public static readonly Dictionary<ItemID, ItemMasterData> ItemData =
            ((ItemID[])Enum.GetValues(typeof(ItemID))).Distinct().ToDictionary(id => id, id => new ItemMasterData(id));
        #endregion

        #region Save data views
        public readonly UserDataView UserData = new();

        // which mini-games each spot's sectors hold
        public readonly Dictionary<SpotID, SpotMasterData> SpotDatas = new()
        {
            { SpotID.House, new SpotMasterData(
                new SectorMasterData(0, MiniGameID.Table, MiniGameID.TV, MiniGameID.Dust, MiniGameID.Clean, MiniGameID.LivingRoomFan, MiniGameID.LivingRoomDirtyFloor),
                new SectorMasterData(1, MiniGameID.MsDishWashing, MiniGameID.MsRefrigerator, MiniGameID.MsTableCleaning, MiniGameID.Spider),
                new SectorMasterData(2, MiniGameID.MsWashingFaceAndBrushingTeeth, MiniGameID.DirtyWasher, MiniGameID.BedCleaning)) },
            { SpotID.HotelParkingLot, new SpotMasterData(new SectorMasterData(0, MiniGameID.HotelPool_Sun, MiniGameID.HotelPool_Beach)) },
            { SpotID.HotelFrontDesk, new SpotMasterData(new SectorMasterData(0, MiniGameID.HotelRoom_Table, MiniGameID.DishesSorting)) },
        };
        #endregion

        #region Types
        // the player's account name is the save data's player name
        public class AccountData
        {
            public string UserName
            {
                // The name is read from the repository on every get; nothing is cached here.
                get => Repo.GetPlayerData().Name;
                set
                {
                    // Read, modify, then write back. A null value is stored as an empty string,
                    // and UpdatePlayerData is what persists the change.
                    var dto = Repo.GetPlayerData();
                    dto.Name = value ?? "";
                    Repo.UpdatePlayerData(dto);
                }
            }
        }

        public class MissionTable
        {
            public MissionID ID;
            public string name;
            public Sprite Icon;
            public MissionType Type;
        }

        /// <summary>
        /// TableDict skips None. The Treasure test comes first, so a name that contains "Treasure"
        /// is a Treasure mission even when it starts with a heroine name. A name starting with
        /// Asami, Mio or Takane is Heroine, and every other name is Collect.
        /// </summary>
        public class MissionData
        {
            // one table row per mission; the type follows the mission's name
            public readonly Dictionary<MissionID, MissionTable> TableDict = ((MissionID[])Enum.GetValues(typeof(MissionID)))
                .Where(id => id != MissionID.None)
                .ToDictionary(id => id, id => new MissionTable
                {
                    ID = id,
                    name = id.ToString(),
                    Icon = Resources.Load<Sprite>($"Images/Mission/{id}"),
                    Type = id.ToString().Contains("Treasure") ? MissionType.Treasure
                        : id.ToString().StartsWith("Asami") || id.ToString().StartsWith("Mio") || id.ToString().StartsWith("Takane") ? MissionType.Heroine
                        : MissionType.Collect,
                });

            // live mission entries of the save data
            public Dictionary<MissionID, MissionDTO> Data => Repo._missionRepository.data;
        }

        public class ItemMasterData
        {
            public ItemID ID;
            public Sprite Sprite;
            /// <summary>
            /// The constructor never sets this value, so it stays 0 until it is assigned somewhere
            /// else.
            /// </summary>
            public float Burnability;

            public ItemMasterData(ItemID id)
            {
                ID = id;
                // The sprite is fetched once, when ItemData is built, and is not looked up again.
                Sprite = id.GetSprite();
            }
        }

        public class UserDataView
        {
            // live entries of the save data
            public Dictionary<MiniGameID, MiniGameDTO> MiniGameDatas => Repo._miniGameRepository.data;
            /// <summary>
            /// This is the same dictionary object that Mission.Data returns.
            /// </summary>
            public Dictionary<MissionID, MissionDTO> MissionDatas => Repo._missionRepository.data;
        }

        public class SpotMasterData
        {
            public readonly List<SectorMasterData> SectorDatas;

            /// <summary>
            /// params plus ToList copies the sectors into a new list, in the order they are given.
            /// </summary>
            public SpotMasterData(params SectorMasterData[] sectors) => SectorDatas = sectors.ToList();
        }

        public class SectorMasterData
        {
            /// <summary>
            /// The index of the sector inside its spot; the House spot uses 0, 1 and 2.
            /// </summary>
            public readonly int SectorID;
            public readonly List<MiniGameID> MiniGames;

            public SectorMasterData(int sectorID, params MiniGameID[] miniGames)
            {
                SectorID = sectorID;
                MiniGames = miniGames.ToList();
            }
        }

        #endregion
    }
}
