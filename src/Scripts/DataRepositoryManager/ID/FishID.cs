/*
 * Names what the fishing hook can bring up plus counter keys; IDExtensions.IsGarbageFish tells
 * garbage by the Boots and Can members and the Etc_ prefix.
 */
namespace Obmelia
{
    // Fish, then garbage (Boots, Can, Etc_*), then the catch counters.
    public enum FishID
    {
        Unknown, NonFish, Blackfish, BlowFish, BlowFish2, Bluetang, Bluetang2, CatFish,
        CatFish2, ClownFish, ClownFish2, Coelacanth, Coelacanth2, Crab, Eel, Eel2,
        Fasciatus, Fasciatus2, FishClam, FishShark, Flounder, Flounder2, FlyingFish, FlyingFish2,
        FootballFish, FootballFish2, Ghost, GoldBeads, Hammerhead, Hammerhead2, LionFish, LionFish2,
        Mackerel, Mackerel2, Marlin, Marlin2, Moray, Moray2, Porgy, Porgy2,
        RockFish, RockFish2, SeaShell, SeaUrchin, Squid, Squid2, Stingray, Stingray2,
        /// <summary>
        /// Boots and Can count as garbage by name and the Etc_ members by prefix; Atlantic, just
        /// before them, does not.
        /// </summary>
        Tuna, Tuna2, Atlantic, Boots, Can, Etc_Bottle, Etc_Can, Etc_Card,
        Etc_Carton, Etc_Paper, Etc_Plastic, Etc_Shoe, Etc_Sock, Etc_Toothbrush, AmountCaught, AmountCaughtFish,
        AmountCaughtGarbage,
    }
}
