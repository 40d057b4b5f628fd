/*
 * Shows exactly one of the shrine's two ema objects, the hung one or the empty one, based on
 * whether the ema manager holds an EmaID.Emil entry.
 */
using UnityEngine;

namespace Obmelia.PlayScene.Shrine.MainSector
{
    public class ShrineEma : SpotObject, IInitializable
    {
        [SerializeField]
        public ShrineEmptyEma _emptyEma;
        [SerializeField]
        public ShrineHangedEma _hangedEma;

        public bool Hanged
        {
            get
            {
                // Recomputed on every read, so Show always reflects the manager's current
                // contents.
                return ShrineViewer.EmaManager.Emas.ContainsKey(EmaID.Emil);
            }
        }

        public void Init()
        {

        }

        public override void Show()
        {
            this.gameObject.SetActive(true);

            // Both are turned on first and one is then hidden, so exactly one stays visible
            // whatever state each was in before.
            this._emptyEma.Show();
            this._hangedEma.Show();

            if (this.Hanged)
            {
                this._emptyEma.Hide();
            }
            else
            {
                this._hangedEma.Hide();
            }
        }

        public override void Hide()
        {
            this.gameObject.SetActive(false);
        }
    }
}
