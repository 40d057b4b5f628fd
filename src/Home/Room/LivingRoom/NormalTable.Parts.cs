using System;
using System.Collections.Generic;
using Obmelia.Utilities.ChoiceDialog;
using UnityEngine;

namespace Obmelia.PlayScene.Home.LivingRoom
{
    public partial class NormalTable
    {
        [SerializeField] public GameObject _cleanTable;
        [SerializeField] public GameObject _dirtyTable;

        // The mini-games offered by each choice of the living room objects (by its option text key)
        public static readonly Dictionary<string, List<MiniGameID>> Choices = new()
        {
            { "对话_选项_小游戏_0012", new List<MiniGameID> { MiniGameID.Table } },
            { "对话_选项_小游戏_0010", new List<MiniGameID> { MiniGameID.TV } },
        };

        public static MiniGameChoiceDialog GetDialog(string optionKey, Func<string> text) =>
            new(text, Choices.TryGetValue(optionKey, out var choices) ? choices : new List<MiniGameID>());
    }
}
