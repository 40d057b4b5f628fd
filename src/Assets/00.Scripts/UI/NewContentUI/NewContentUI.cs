using Cysharp.Threading.Tasks;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace Obmelia.PlayScene
{
    public struct NewContentUIData
    {
        public string Name;

        public NewContentUIData(string name)
        {
            Name = name;
        }
    }

    public class NewContentUI : ClosableUI, IInitializable, IInitializable<NewContentUIData>
    {
        [SerializeField]
        public GameObject _mainPanel;
        [SerializeField]
        public CanvasGroup _canvasGroup;
        [SerializeField]
        public UnityEngine.UI.Button _dimImageButton;

        [Space]
        [SerializeField]
        public RectTransform _contentPanelRectTransform;
        [SerializeField]
        public UnityEngine.UI.Image _titleImage;
        [SerializeField]
        public UnityEngine.UI.Text _contentText;

        [Space]
        [SerializeField]
        public UnityEngine.ParticleSystem _effect;
        [SerializeField]
        public AudioClip _audioClip;

        public Sequence _sequence;

        public void Init()
        {
        }
        
        public void Init(NewContentUIData data)
        {
        }
        
        public override UniTask OpenUI()
        {
            return default;
        }
        
        public override UniTask CloseUI()
        {
            return default;
        }
        
        public override void OnCloseRequest()
        {
        }
        
        public NewContentUI()
        {
        }
    }
}
