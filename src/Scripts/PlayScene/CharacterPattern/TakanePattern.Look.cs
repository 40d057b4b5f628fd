using System.Collections.Generic;
using Obmelia.PlayScene.Placement;

namespace Obmelia.PlayScene.CharacterPattern
{
    // How Takane looks in a pattern: the animation script her body plays (from the script lists), its sorting order and
    // animator switches, and the controllers of her character and of her daily state
    public abstract partial class TakanePattern
    {
        public static readonly string[] AniSc_PanelFade = { "PanelFadeIn", "PanelFadeOut" };
        public static readonly string[] AniSc_TakaneSleep = { "Sleep", "SleepTurn" };
        public static readonly string[] AniSc_TakaneSleepQuit = { "SleepQuit" };
        public const string AniSc_TakaneSecondFloor_Routine_Bofa0 = "SecondFloor_Routine_Bofa0";
        public const string AniSc_TakaneSecondFloor_Routine_Bofa1 = "SecondFloor_Routine_Bofa1";

        public string _aniSc;
        public ContainerOrder InitialOrderInLayerDefault;
        public float BarTimeSession_BarTimeHold;
        public readonly Dictionary<string, bool> _animatorBools = new();

        // the script her body plays now
        public string CharacterAni_Sc
        {
            get => _aniSc;
            set
            {
                _aniSc = value;
                if (_characterBody != null) _characterBody.PlayClipImmediately("default", value, true, 0);
            }
        }

        public Heroine m_TakaneCharacterController => (Heroine)character;
        public HeroineStateController m_HeroineStateController => new(character);

        // the sleep script turns her over after every nap
        public int BoolCount => m_HeroineStateController.GetCurrentComponent<HeroineAction>().NapCount % AniSc_TakaneSleep.Length;

        public string InitializeBeaterAnimationScript(string script) => script;

        public void SkeletonMecanimParameterBool(string name, bool value) => _animatorBools[name] = value;
    }
}
