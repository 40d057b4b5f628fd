using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Obmelia.PlayScene.Hotel
{
    public partial class Hotel
    {
        [SerializeField] public List<Intro.Guest> _guests = new();

        public HotelPlayer Player { get; } = new();

        [SerializeField] public HotelMiniGameMenu _miniGameMenu;
        public HotelMiniGameMenu MiniGameMenu => _miniGameMenu;

        // The guests staying at the hotel; each day some of them are picked to show up in its sectors
        public IReadOnlyList<Intro.Guest> Guests => _guests;

        /// <summary>
        /// The first lobby among the sectors, or null if there is none.
        /// </summary>
        public global::Obmelia.PlayScene.Hotel.Lobby.HotelLobby Lobby =>
            _sectors.Values.OfType<global::Obmelia.PlayScene.Hotel.Lobby.HotelLobby>().FirstOrDefault();
    }
}
