/*
 * Runs the sword cleaning at the messy shrine. Init gives each ShrineTrash its array index and
 * this owner. Clean spends one action point and hides the chosen trash. It then moves that index
 * from the remaining list to the cleaned list in the shared ShrineCleaningDTO. Once the clean
 * count reaches MaxCleanCount it retires the shrine.
 */
using Cysharp.Threading.Tasks;
using Obmelia.PlayScene;
using Obmelia.UI;
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Obmelia.Common;
using Obmelia.UI.Shrine;
using Obmelia.UI.Tutorial;
using UnityEngine;


namespace Obmelia.PlayScene.Shrine.MessyMainSector
{
    public class ShrineCleaning : MonoBehaviour, IInitializable<Shrine>, IPlayDataApply
    {
        [SerializeField] public ShrineTrash[] _trashes;
        
        [Space(10)]
        [SerializeField] public AudioClip _cleanAudioClip;

        public const int NeedAP = 1;
        
        public Shrine _shrine;

        /// <summary>
        /// Static, so subscribers hear cleans from any instance; it fires after each clean whose
        /// action point was paid.
        /// </summary>
        public static Observable _onDoCleaning = new Observable();
        /// <summary>
        /// Zero means not yet computed; see MaxCleanCount.
        /// </summary>
        public static int _maxCleanCount;

        public static IObservable OnDoCleaning
        {
            get
            {
                return _onDoCleaning;
            }
        }

        public ShrineCleaningDTO Data
        {
            get
            {
                return gpm.PlayData.GameData.ShrineCleaningDTO;
            }
        }
        
        public List<DialogueData> NightDialogue 
        {
            get
            {
                // Each get builds a new list, and the key joins the type name with this
                // GameObject's name, so renaming the object changes which lines are found.
                return new List<DialogueData>(DialogueUtil.CreateDatas(NPC.ID.Maria_Messy, $"{GetType().Name}_{name}_Night"));
            }
        }
        
        public static int MaxCleanCount
        {
            get
            {
                // Computed lazily as half the messy table's row count, rounded down, e.g. 7 rows
                // give 3; with fewer than two rows it stays 0 and the table is read on every get.
                if (_maxCleanCount == 0)
                {
                    var table = gpm.Table.GetShrineMessyTable();
                    _maxCleanCount = table.Count / 2;
                }
                return _maxCleanCount;
            }
            
            set
            {
                // Setting 0 clears the cache so the next get recomputes; any other value,
                // negatives included, is kept at least 1.
                if (value == 0)
                {
                    _maxCleanCount = 0;
                    return;
                }
                _maxCleanCount = Math.Max(1, value);
            }
        }

        public void Init(Shrine shrine)
        {
            _shrine = shrine;
            // The array index is the ID stored in ShrineTrashIDs and CleanedTrashIDs, so
            // reordering _trashes remaps saved progress.
            for (int i = 0; i < _trashes.Length; i ++)
            {
                _trashes[i].Init(i, this);
            }
        }

        public void ApplyPlayData() {}

        public async UniTask<bool> Clean(int swardID)
        {
            var usePerfectly = Data.CleanCount == 0;
            var consumeResult = await gpm.Ability.ConsumeActionPoint(NeedAP, playAnimation: true, usePerfectly: usePerfectly, showAPChange: true);
            // When the action point cannot be paid, nothing changes and the caller gets false.
            if (consumeResult == false) return false;
            
            await TimeUtil.Delay(UpdateType.Default, 0.2f);

            gpm.PlayScene.UnControlUI(_shrine._uiShrineCleaning);
            gpm.UISound.Play(_cleanAudioClip);

            for (int i = 0; i < _trashes.Length; i ++)
            {
                // Acts only on the index equal to swardID and only while it is still listed, so
                // repeating an ID adds no count.
                if (i != swardID || Data.ShrineTrashIDs.Contains(i) == false) continue;

                var trash = _trashes[i];
                trash.Hide();
                Data.ShrineTrashIDs.Remove(i);
                Data.CleanedTrashIDs.Add(i); Data.CleanCount++;
            }
            await TimeUtil.Delay(UpdateType.Default, Define.ShowTimeFast);

            gpm.PlayScene.ControlUI(_shrine._uiShrineCleaning);

            // Completion writes the flag into play data, closes the cleaning UI and deactivates
            // the whole shrine object.
            if (CleanCompleted())
            {
                Data.CleanCompleted = true;
                _shrine._uiShrineCleaning.CloseUI();
                _shrine.gameObject.SetActive(false);
            }
                
            _onDoCleaning.OnNext();

            gpm.Guide.TryProgress(Guide.ID.ShrineMessy_SwordCleaning);
            return true;
        }
        
        public bool CleanCompleted()
        {
            return Data.CleanCount >= MaxCleanCount;
        }
    }
}
