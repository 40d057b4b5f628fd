// The item kinds of the mini-games (trash, stains, slots, options ...), one enum per mini-game namespace
namespace Obmelia.PlayScene.MiniGame
{
    /// <summary>
    /// Gray comes first and takes the value 0, so it is the default of an unset LineColor field.
    /// </summary>
    public enum LineColor { Gray, Red, Blue, Green, Yellow }
}

namespace Obmelia.PlayScene.MiniGame.AssemblePuzzle
{
    /// <summary>
    /// Slot1 is 0, so each value is its slot number minus one, e.g. Slot9 is 8.
    /// </summary>
    public enum SlotImageID { Slot1, Slot2, Slot3, Slot4, Slot5, Slot6, Slot7, Slot8, Slot9 }
}

namespace Obmelia.PlayScene.MiniGame.CleanBed
{
    public enum TrashID { Can, Paper, Snack, Sock, Bottle }
}

namespace Obmelia.PlayScene.MiniGame.CleanSunBed
{
    public enum DustImageID { Dust1, Dust2, Dust3, Leaf, Sand }
}

namespace Obmelia.PlayScene.MiniGame.CleanTable
{
    public enum TrashImageID { Can, Paper, Snack, Bottle, Cup, Box }
}

namespace Obmelia.PlayScene.MiniGame.CleanStaffRoomTable
{
    /// <summary>
    /// The same members as CleanTable.TrashImageID, but a separate type, so values of one do not
    /// convert to the other without a cast.
    /// </summary>
    public enum TrashImageID { Can, Paper, Snack, Bottle, Cup, Box }
}

namespace Obmelia.PlayScene.MiniGame.CleanWarehouse
{
    public enum TrashImageID { Can, Paper, Box, Bottle, Rag }
}

namespace Obmelia.PlayScene.MiniGame.CleanBasin
{
    public enum StainImageID { Stain1, Stain2, Stain3, Stain4 }
}

namespace Obmelia.PlayScene.MiniGame.CleanCarrier
{
    /// <summary>
    /// NONE takes the value 0 and so is the default of an unset SuitcaseID field.
    /// </summary>
    public enum SuitcaseID { NONE, Red, Blue, Green, Yellow }
}

namespace Obmelia.PlayScene.MiniGame.SetPoolEnvironment
{
    /// <summary>
    /// Max follows the three settings, so its value 3 equals the number of entries before it.
    /// </summary>
    public enum PoolEnvironmentID { Temperature, PH, Chlorine, Max }
}

namespace Obmelia.PlayScene.MiniGame.SortRefrigerator
{
    public enum RefrigeratorThingType { Drink, Vegetable, Meat, Fish, Dessert }
}

namespace Obmelia.PlayScene.MiniGame.SortHotelRefrigerator
{
    /// <summary>
    /// This has the same name as the SortRefrigerator type, so code using both namespaces must
    /// qualify the name.
    /// </summary>
    public enum RefrigeratorThingType { Beer, Wine, Juice, Water, Soda }
}

namespace Obmelia.PlayScene.MiniGame.RepairDoll
{
    public enum CottonImageID { Cotton1, Cotton2, Cotton3, Cotton4 }
}

namespace Obmelia.PlayScene.MiniGame.RunWasher
{
    public enum WasherOptionID { Temperature, Rinse, Spin, Time }
}

namespace Obmelia.PlayScene.MiniGame.RefillCoffeeCapsule
{
    /// <summary>
    /// None takes the value 0 and so is the default of an unset CapsuleID field.
    /// </summary>
    public enum CapsuleID { None, Espresso, Latte, Mocha, Decaf }
}

namespace Obmelia.PlayScene.MiniGame.FixBulb
{
    /// <summary>
    /// Handle takes 0, so each bulb's value equals the digit in its name, e.g. BigBulb1 is 1 and
    /// SmallBulb4 is 4.
    /// </summary>
    public enum BulbID { Handle, BigBulb1, BigBulb2, SmallBulb3, SmallBulb4 }
}

namespace Obmelia.PlayScene.Connector
{
    // Why a wire end is not connected yet: the next one to connect, a possible one, or none
    public enum UnconnectInfo { None, Next, Might }
}
