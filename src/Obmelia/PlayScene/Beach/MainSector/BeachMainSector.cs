/*
 * Runs the beach main sector: Init hands the sector ID to the spot, treasure and cleaning objects,
 * and Enter registers with the time system, unlocks and initialises bikini girls, then plays the
 * intro fade or simply shows the fade renderers. Show decides what is visible from mission
 * completion, access level and the look-around mission. While the sector is entered, each timely
 * or daily tick calls RefreshBikiniGirls, which reveals girls unlocked since the last access-level
 * check; Exit unregisters. The two tutorial builders return paused sequences that are not
 * auto-killed, so the caller must play them and kill them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cysharp.Threading.Tasks;
using DG.Tweening;
using Sirenix.OdinInspector;
using UnityEngine;
using UnityEngine.Rendering;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace Obmelia.PlayScene.Beach.MainSector
{
    public class BeachMainSector : BeachSector, IPlayDataApply, ITimelyRefresh, IDailyRefresh
    {
        /// <summary>
        /// Keyed by enum in the inspector; SetPoints and GetCharacterSetPoint translate to and from
        /// int IDs.
        /// </summary>
        [SerializeField] public SerializedDictionary<SetPointID, Transform> _setPoints;

        [Space] [SerializeField] public BeachCleaning _cleaning;
        
        /// <summary>
        /// Keyed by girl ID, so every ID from Swim_001 up to the access level, plus Eros and key 1
        /// used by the intro, must be present or lookups throw.
        /// </summary>
        [Space] [SerializeField] public SerializedDictionary<int, BikiniGirl> _bikiniGirls;
        
        [Space] [SerializeField] public OldMan.BeachOldMan _beachOldMan;
        
        [Space] [SerializeField] public List<SortingGroup> _sortableObjects;
        
        [SerializeField] public List<SpotObject> _spotObjects;
        
        [SerializeField] public List<TreasureObject> _treasureObjects;
        
        [SerializeField] public List<SpriteRenderer> _fadeRenderers;

        [SerializeField] public List<Animator> _animators;

        [Space] 
        [SerializeField] public MovePoint _townMovePoint;
        [SerializeField] public MovePoint _fishingMovePoint;
        
        /// <summary>
        /// Reused across entries: the intro kills any previous run before replacing it, and
        /// auto-kill is off so it survives completion.
        /// </summary>
        public Sequence _sequence;

        public readonly List<ITimelyRefresh> TimelyRefreshes = new ();
        
        public override string Name => nameof(BeachMainSector);
        /// <summary>
        /// Builds a new int-keyed dictionary on every read, so callers that read it often pay for a
        /// copy each time.
        /// </summary>
        public override IReadOnlyDictionary<int, Transform> SetPoints => _setPoints.ToDictionary(pair => (int)pair.Key, pair => pair.Value);

        
        /// <summary>
        /// Base init runs first; spots, treasures and the cleaning all receive the same sector ID.
        /// </summary>
        public override void Init(Beach beach, SectorID sectorID)
        {
            base.Init(beach, sectorID);
            
            foreach (SpotObject mission in _spotObjects)
            {
                mission.Init(sectorID);
            }
            
            foreach (TreasureObject treasure in _treasureObjects)
            {
                treasure.Init(sectorID);
            }
            
            _cleaning.Init(sectorID);
        }
        
        public void ApplyPlayData()
        {
            _cleaning.ApplyPlayData();
            // Only the Eros girl loads saved data here, keyed by sector and girl name.
            _bikiniGirls[(int)BikiniGirlID.Eros].ApplyPlayData(nameof(BeachMainSector), nameof(BikiniGirlID.Eros));
        }

        public override Transform GetCharacterSetPoint(int setPointID)
        {
            // Casts back to the enum; an ID with no entry throws KeyNotFoundException.
            return _setPoints[(SetPointID)setPointID];
        }
        
        public override async UniTask<bool> Enter()
        {
            // Registration comes first so timely and daily ticks reach this sector from now until
            // Exit removes it.
            DataManager.Instance.Play.Time.AddTimelyRefresh(this);
            DataManager.Instance.Play.Time.AddDailyRefresh(this);
            
            // Unlocks girls for any access-level rise before the loop below re-initialises every
            // girl against the current time.
            RefreshBikiniGirls();
            _bikiniGirls.ForEach(pair => pair.Value.Init(pair.Key));
            
            // When flag 0 of the beach-main intro is set, the fade renderers start hidden and
            // animators frozen before Show.
            if (GameManager.Instance.Total.IntroChecker.GetIFlag((int)IntroType.Play_006_Beach_Main, 0))
            {
                _fadeRenderers.ForEach(renderer => renderer.Hide());
                _animators.ForEach(animator => animator.enabled = false);
            }

            Show();
            
            // First visit: hide and freeze everything, then build the intro: stop girl 1, fade all
            // renderers in, walk girl 1 to (-3.75, -10), and re-enable animators on completion.
            if (GameManager.Instance.Total.IntroChecker.IsNeedPlay((int)IntroType.Play_006_Beach_Main))
            {
                GameManager.Instance.Total.IntroChecker.PlayIntro((int)IntroType.Play_006_Beach_Main);
                
                _fadeRenderers.ForEach(renderer => renderer.Hide());
                _animators.ForEach(animator => animator.enabled = false);
                
                _sequence.Kill();
                _sequence = DOTween.Sequence();
                
                // Join runs every renderer's fade in parallel, so the whole group takes 3 seconds,
                // not 3 per renderer.
                Sequence fadeSequence = DOTween.Sequence();
                
                _fadeRenderers.ForEach(renderer =>
                {
                    fadeSequence.Join(renderer.DOFade(1.0f, 3.0f));
                });
                
                _sequence.AppendCallback(() => _bikiniGirls[1].StopMove());
                _sequence.Append(fadeSequence);
                _sequence.AppendCallback(() => _bikiniGirls[1].MoveTo(new (-3.75f, -10.0f)));
                
                _sequence.OnComplete(() =>
                {
                    _animators.ForEach(animator => animator.enabled = true);
                });
                
                // Auto-kill is off, so Restart is needed to play the freshly built sequence from
                // its start.
                _sequence.SetAutoKill(false);
                _sequence.Restart();
            }
            else
            {
                // Later visits skip the fade and show the renderers at once.
                _fadeRenderers.ForEach(renderer => renderer.Show());

            }

            // The base Enter runs only after the sector's own setup, and its result is returned
            // unchanged.
            return await base.Enter();
        }
        
        public override async UniTask<bool> Exit()
        {
            DataManager.Instance.Play.Time.RemoveTimelyRefresh(this);
            DataManager.Instance.Play.Time.RemoveDailyRefresh(this);
            
            return await base.Exit();
        }
        
        public override void Show()
        {
            base.Show();

            _cleaning.Show();
            _bikiniGirls[(int)BikiniGirlID.Eros].Show();

            int accessLevel = DataManager.Instance.Play.GameData.AccessLevel;
            // Inclusive range up to the access level: with Swim_001 at 1 and access level 3, girls
            // 1, 2 and 3 are shown; a level below Swim_001 shows none.
            for (int i = (int)BikiniGirlID.Swim_001; i <= accessLevel; ++i)
                _bikiniGirls[i].Show();

            // Sorting order is y times -20, so lower objects draw on top: y 2.5 gives -50, y -1
            // gives 20.
            _sortableObjects.ForEach(sortable => sortable.sortingOrder = (int)(sortable.transform.position.y * -20.0f));
            _spotObjects.ForEach(spot =>
            {
                spot.Show();
                
                // Each spot is shown first and then its GameObject hidden if its mission is
                // complete; treasures and the old man follow the same pattern.
                if (DataManager.Instance.Obj.BeachMission.IsComplete(spot.DataID))
                    spot.gameObject.Hide();
            });
            
            _treasureObjects.ForEach(treasure =>
            {
                treasure.Show();

                if (DataManager.Instance.Obj.BeachMission.IsComplete(treasure.DataID))
                    treasure.gameObject.Hide();
            });
            
            _beachOldMan.Show();

            if (DataManager.Instance.Obj.BeachMission.IsComplete(_beachOldMan.DataID))
                _beachOldMan.Hide();
            
            // 지워야 되는 거 확실하게 지우기
            _spotObjects[19].gameObject.Hide();
            // Spot indices here refer to list positions, so reordering _spotObjects in the
            // inspector changes which objects are hidden.
            _spotObjects[20].gameObject.Hide();
            
            // Once the look-around mission is done, spots 2, 3 and 5 stay hidden.
            if (GameManager.Instance.Play.MissionTransitioner.IsLookAroundMissionComplete())
            {
                _spotObjects[2].gameObject.Hide();
                _spotObjects[3].gameObject.Hide();
                _spotObjects[5].gameObject.Hide();
            }
        }

        public void RefreshTimely()
        {
            RefreshBikiniGirls();
        }

        public void RefreshDaily()
        {
            RefreshBikiniGirls();
        }
        
        /// <summary>
        /// Compares the access level before and after RefreshAccessLevel and initialises and shows
        /// only the newly reached girls: before 2, after 4 shows girls 3 and 4; no change, or a
        /// drop, does nothing.
        /// </summary>
        public void RefreshBikiniGirls()
        {
            int beforeAccessLevel = DataManager.Instance.Play.GameData.AccessLevel;
            DataManager.Instance.Play.GameData.RefreshAccessLevel();
            int accessLevel = DataManager.Instance.Play.GameData.AccessLevel;
            
            for (int i = beforeAccessLevel + 1; i <= accessLevel; ++i)
            {
                _bikiniGirls[i].Init(i);
                _bikiniGirls[i].Show();
            }
        }
        
        /// <summary>
        /// Access level minus the numeric data ID, e.g. level 5 and ID value 3 give 2; the result
        /// can be negative.
        /// </summary>
        public static int GetAccessibleBikiniGirlID(DataID dataID)
        {
            return DataManager.Instance.Play.GameData.AccessLevel - (int)dataID;
        }

        /// <summary>
        /// AutoMove is switched off when the sequence is built, not when it plays; both OnComplete
        /// and OnKill restore it from local save data, so it returns whichever way the sequence
        /// ends.
        /// </summary>
        public Sequence CreateTutorialFirstSequence()
        {
            var sequence = DOTween.Sequence();
            
            // Captured at build time, so spot 1 is put back where it stood when the sequence was
            // created.
            Vector3 originalPosition = _spotObjects[1].transform.position;
            
            GameManager.Instance.Play.GameOption.AutoMove.Set(false);
            
            sequence.AppendCallback(() =>
            {
                // Moves spot 1 20 units left and hides it while the camera intro plays, then the
                // later callback puts it back.
                _spotObjects[1].transform.position = originalPosition + Vector3.left * 20.0f;
                _spotObjects[1].Hide();
            });
            
            sequence.AppendInterval(0.5f);
            sequence.Append(GameManager.Instance.Play.Camera.Main.CreateIntroSequence("Play_011_Bottle"));
            sequence.AppendCallback(() =>
            {
                _spotObjects[1].transform.position = originalPosition;
                _spotObjects[1].Show();
            });

            sequence.OnComplete(() =>
            {
                GameManager.Instance.Play.GameOption.AutoMove.InitFromLocalSaveData();
            });
            sequence.OnKill(() =>
            {
                GameManager.Instance.Play.GameOption.AutoMove.InitFromLocalSaveData();
            });
            
            // Paused with auto-kill off: the caller must start it and eventually kill it, which
            // also fires the AutoMove restore.
            sequence.Pause();
            sequence.SetAutoKill(false);

            return sequence;
        }

        public Sequence CreateTutorialFourthSequence()
        {
            var sequence = DOTween.Sequence();

            Vector3 originalPosition = _spotObjects[14].transform.position;
            // Spot 14 first jumps by -0.5 times this vector, to (-5, 2.5) from its original
            // position, then glides to (20, -10) over 5 seconds, a travel of (25, -12.5), before
            // it snaps back.
            Vector2 moveDirection = new (10.0f, -5.0f);
            
            GameManager.Instance.Play.GameOption.AutoMove.Set(false);
            
            sequence.AppendCallback(() =>
            {
                _spotObjects[14].transform.position = originalPosition + (Vector3)(-0.5f * moveDirection);
            });

            sequence.Append(_spotObjects[14].transform.DOMove(originalPosition + (Vector3)(2.0f * moveDirection), 5.0f));
            
            sequence.AppendInterval(0.5f);
            sequence.AppendCallback(() =>
            {
                _spotObjects[14].transform.position = originalPosition;
            });
            
            sequence.Append(GameManager.Instance.Play.Camera.Main.CreateIntroSequence("Play_014_Bottle"));
                
            sequence.OnComplete(() =>
            {
                GameManager.Instance.Play.GameOption.AutoMove.InitFromLocalSaveData();
            });
            sequence.OnKill(() =>
            {
                GameManager.Instance.Play.GameOption.AutoMove.InitFromLocalSaveData();
            });
            
            sequence.Pause();
            sequence.SetAutoKill(false);

            return sequence;
        }
    }
}
