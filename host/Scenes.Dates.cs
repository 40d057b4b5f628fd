using Cysharp.Threading.Tasks;
using Evlevex.PlayScene;
using Obmelia.PlayScene;
using Obmelia.PlayScene.Content.Peep;
using Obmelia.PlayScene.Date;
using Obmelia.PlayScene.Event;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Obmelia.Host
{
    // What a date needs beside the DateManager and the date objects (built with the time and skills): the contents it
    // resets (ContentManager, the peep house it selects afterwards) and Nize's tutorial state; and the Valentine date
    // slots DateManager.Init reads, keyed by the CharacterID cast, which this scene fills with its own dates in turn.
    public static partial class Scenes
    {
        static readonly CharacterID[] ValentineCharacters =
        {
            CharacterID.Arian, CharacterID.Aris, CharacterID.Asera, CharacterID.Elpha, CharacterID.Kurenai,
            CharacterID.Peach, CharacterID.Rellia, CharacterID.Rizza, CharacterID.Shyli, CharacterID.Sistina,
        };

        static partial void BuildDates(PlayParts parts)
        {
            Add<NizeModel>(parts.Root.transform, "NizeModel");
            var contents = Add<ContentManager>(parts.Root.transform, "ContentManager");

            var dates = parts.Root.GetComponentInChildren<DateManager>(true);
            var own = new System.Collections.Generic.List<MonoBehaviourDateBase>();
            foreach (var pair in dates._monoBehaviourDates)
            {
                pair.Value.DateID = pair.Key;
                own.Add(pair.Value);
            }
            for (int i = 0; i < ValentineCharacters.Length; i++)
                dates._monoBehaviourDates.TryAdd((DateID)ValentineCharacters[i], own[i % own.Count]);

            parts.Manager._managers.Add(contents);
            Peep(parts.Canvas);
        }

        // The peep house: Canvas/Peep/Collider opens Canvas/PeepUI (closed by its Exit button)
        static PeepBase Peep(UnityEngine.Transform canvas)
        {
            var peep = Add<PeepBase>(canvas, "Peep");
            var collider = peep._collider = Add<PeepColliderObject>(peep.transform, "Collider");
            collider._interactable = true;
            collider.OnClick = new UnityEvent();
            collider.OnHover = new UnityEvent();
            collider.OnLeave = new UnityEvent();
            collider.OnClick.AddListener(() => peep.Enter().Forget());
            var ui = peep._ui = Add<PeepUI>(canvas, "PeepUI");
            Label(ui.transform, "Title", "Peep");
            ui._exitButton = Add<Button>(ui.transform, "Exit");
            Label(ui._exitButton.transform, "Label", "Exit");
            ui._exitButton.onClick.AddListener(ui.OnCloseRequest);
            ui.gameObject.SetActive(false);
            return peep;
        }
    }
}
