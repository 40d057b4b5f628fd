/*
 * Holds CookUI's serialized scene references and runtime state: dim and button controls, the info
 * and list panels, and the pot, cover, fire and prop images animated during cooking. It also holds
 * the ingredient spawn points with their pool, the fail panel and the sound clips. CookUI's
 * cooking methods and sequence builders read and animate these.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace Obmelia.PlayScene
{
    public partial class CookUI
    {
        [SerializeField] public CanvasGroup _canvasGroup;
        [SerializeField] public Image _dimImage;
        [SerializeField] public AdvButton _cookButton;
        [SerializeField] public Text _cookButtonText;

        [Space]
        [SerializeField] public CookUIInfoPanel _infoPanel;

        [Space]
        [SerializeField] public CanvasGroup _potCanvasGroup;
        [SerializeField] public Image _lightImage;
        [SerializeField] public RectTransform _potRectTransform;
        [SerializeField] public Image _coverImage;
        [SerializeField] public Image _fireImage;
        [SerializeField] public RectTransform _propRectTransform;

        [Space]
        [SerializeField] public Transform[] _ingredientSpawnPoints;
        [SerializeField] public Image _ingredientPrefab;
        [SerializeField] public Transform _ingredientParent;
        [SerializeField] public Transform _ingredientPoolParent;

        [Space]
        [SerializeField] public CookUIListPanel _listPanel;

        [Space]
        [SerializeField] public GameObject _failPanel;
        [SerializeField] public CanvasGroup _failPanelCanvasGroup;
        [SerializeField] public ParticleSystem _smokeParticle;
        [SerializeField] public Image _failText;
        [SerializeField] public AudioClip _failAudioClip;

        [Space]
        [SerializeField] public AudioClip _setClip;
        [SerializeField] public AudioClip _putIngredientClip;
        [SerializeField] public AudioClip _igniteClip;
        [SerializeField] public AudioClip _boilingClip;
        [SerializeField] public AudioClip _smokeClip;

        public readonly ObjectPool<Image> IngredientPool = new();
        /// <summary>
        /// Ingredient images currently shown; Cook adds to it and, on failure, returns matched
        /// images to IngredientPool.
        /// </summary>
        public readonly List<Image> ActiveIngredients = new();

        /// <summary>
        /// Cook stores its most recently built sequence here, replacing any earlier one.
        /// </summary>
        public Sequence _sequence;
        public Sequence _cookSequence;

        /// <summary>
        /// Set by SelectItem and cleared to null by Cook once it takes the item.
        /// </summary>
        public CookUIListItem _selectItem;
    }
}
