// Stand-in for Utage (characters, graphic objects, lip sync): state holders over the GameObjects the scene provides.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Utage
{
    public enum Alignment { None, TopLeft, Top, TopRight, Left, Center, Right, BottomLeft, Bottom, BottomRight }

    public class AdvEffectColor
    {
        public Color ColorAdd = new Color(0, 0, 0, 0);
    }

    public class AdvGraphicInfo
    {
        public RectTransform RectTransform;
    }

    public class AdvGraphicObjectCustom : MonoBehaviour { }

    public class AdvCanvasGameObject
    {
        public readonly GameObject Root;
        public AdvCanvasGameObject(GameObject root) { Root = root; }
        public IEnumerable<GameObject> AllGameObjects => Root ? Root.GetComponentsInChildren<Transform>(true).Select(t => t.gameObject) : Enumerable.Empty<GameObject>();
    }

    public interface IAdvGraphicObjectCustom
    {
        void ChangeResourceOnDrawSub(AdvGraphicInfo graphic);
        void OnEffectColorsChange(AdvEffectColor color);
        AdvCanvasGameObject CanvasGameObject => new AdvCanvasGameObject((this as Component)?.gameObject);
    }

    public interface IAdvGraphicObjectSpine
    {
        float PlayAnimation(AdvCustomCommandSpineAnimationData data);
    }

    public interface IAdvGraphicObject3DPrefabEffectColorChanged
    {
        void OnEffectColorsChange(AdvEffectColor color);
    }

    // Named cells of the spine animation command: animation=, layer=, speed=, trans=, async=
    public class AdvCustomCommandSpineAnimationData
    {
        public string animationName;
        public int layer;
        public float speed, trans;
        public bool async;

        public AdvCustomCommandSpineAnimationData(AdvSystemSaveData saveData, AdvCommand command, AdvEngine engine)
        {
            var c = command.RowData.Cells;
            animationName = c["animation"];
            int.TryParse(c["layer"], out layer);
            speed = float.TryParse(c["speed"], System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out var s) ? s : 1f;
            float.TryParse(c["trans"], System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out trans);
            bool.TryParse(c["async"], out async);
        }
    }

    public class AdvCharacterGraphic
    {
        public GameObject Root;
        public float BootTime;
        public IAdvGraphicObjectCustom ChildGraphicObject => Root ? Root.GetComponentInChildren<IAdvGraphicObjectCustom>(true) : null;
    }

    public class AdvCharacter
    {
        public string Name;
        public AdvCharacterGraphic Graphic = new AdvCharacterGraphic();
        internal bool WasShown;   // the scene already showed the object (a scene's person): it stays when the scenario leaves
    }

    public class AdvCharacterManager
    {
        readonly List<AdvCharacter> _characters = new List<AdvCharacter>();
        public IEnumerable<AdvCharacter> Characters => _characters;
        public IEnumerable<AdvCharacter> GetCharacters(string name) => _characters.Where(c => c.Name == name);

        internal void Show(string name, GameObject root)
        {
            var ch = _characters.Find(c => c.Name == name);
            if (ch == null) _characters.Add(ch = new AdvCharacter { Name = name, WasShown = root && root.activeSelf });
            if (!root) Debug.LogWarning($"Utage: no object for character '{name}'");
            else root.SetActive(true);
            ch.Graphic.Root = root;
        }

        internal void Hide(string name)
        {
            foreach (var c in _characters.Where(c => c.Name == name && c.Graphic.Root && !c.WasShown)) c.Graphic.Root.SetActive(false);
            _characters.RemoveAll(c => c.Name == name);
        }

        // Lip sync of the speaking character runs; the others stop (null: all stop).
        internal void Talk(string speaker)
        {
            foreach (var c in _characters)
            {
                var lip = c.Graphic.Root ? c.Graphic.Root.GetComponentInChildren<LipSynch2d>(true) : null;
                if (!lip) continue;
                if (c.Name == speaker) lip.Play();
                else lip.Stop();
            }
        }
    }

    public class AdvCharacterGraphicControllerBase : MonoBehaviour { }

    public class AdvGraphicToner : MonoBehaviour
    {
        public bool Enabled = true;
    }

    public class AdvCharacterGrayout : AdvCharacterGraphicControllerBase
    {
        public AdvGraphicToner _toner;
    }

    public class LipSynchSpeaker
    {
        public AudioSource Source;
        public bool IsPlaying() => Source && Source.isPlaying;
        public float Volume => Source ? Source.volume : 0f;
    }

    public class LipSynchRuntimeData
    {
        public LipSynchSpeaker MouthSpeaker = new LipSynchSpeaker();
    }

    public class LipSynchVoiceData
    {
        public AudioClip Voice;
        public bool IsVoiceDataEmpty => !Voice;
    }

    public class LipSynchResourceData
    {
        public LipSynchVoiceData LipSynchData = new LipSynchVoiceData();
    }

    public class LipSynch2d : MonoBehaviour
    {
        public LipSynchRuntimeData runtimeData = new LipSynchRuntimeData();
        public LipSynchResourceData resourceData = new LipSynchResourceData();
        Coroutine _co;
        public bool IsPlaying => _co != null;

        public void Play() { if (_co == null) _co = StartCoroutine(CoUpdateLipSync()); }

        public void Stop()
        {
            if (_co == null) return;
            StopCoroutine(_co);
            _co = null;
            OnStopLipSync();
        }

        /// <summary>
        /// The coroutine here ends at once and moves no mouth, unlike Utage's lip sync, which
        /// animates the mouth; _co is not cleared when it ends, so IsPlaying stays true until Stop
        /// is called.
        /// </summary>
        public virtual IEnumerator CoUpdateLipSync() { yield break; }
        public virtual void OnStopLipSync() { }
    }
}
