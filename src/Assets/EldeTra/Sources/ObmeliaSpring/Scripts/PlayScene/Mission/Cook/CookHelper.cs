using System;

namespace Obmelia.PlayScene.Mission.Deliver
{
    // Makes the data of a cooking sequence
    public class CookHelper
    {
        public static readonly CookHelper instance = new();

        // A cooking: how pleased the heroine is (the dish's grade) and what runs when the sequence ends
        public class CookingData
        {
            public int Satisfy;
            public Action _event;
        }

        public CookingData MakeCookingData(int satisfy) => new() { Satisfy = satisfy };
    }
}
