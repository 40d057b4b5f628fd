/*
 * Keeps a bikini girl's local position in PlayerPrefs. ApplyPlayData builds the save key and
 * restores x and y when they were saved. MoveTo tweens her to a point in two seconds, and her
 * position is saved when the tween completes or is stopped. Nothing is saved until ApplyPlayData
 * has set the key.
 */
using DG.Tweening;
using UnityEngine;

namespace Obmelia.PlayScene.Beach.MainSector
{
    public partial class BikiniGirl
    {
        public Tween _moveTween;
        public string _saveKey;

        // Takes the position saved under the sector's and the girl's keys
        public void ApplyPlayData(string sectorKey, string girlKey)
        {
            _saveKey = $"{sectorKey}.{girlKey}";
            if (PlayerPrefs.HasKey(_saveKey + ".x"))
                transform.localPosition = new Vector3(PlayerPrefs.GetFloat(_saveKey + ".x"), PlayerPrefs.GetFloat(_saveKey + ".y"), transform.localPosition.z);
        }

        public void MoveTo(Vector2 position)
        {
            // Any earlier tween is killed and her current spot saved before the new move starts,
            // so two moves never run at once.
            StopMove();
            _moveTween = transform.DOLocalMove(new Vector3(position.x, position.y, transform.localPosition.z), 2f).OnComplete(SavePosition);
        }

        public void StopMove()
        {
            _moveTween?.Kill();
            _moveTween = null;
            SavePosition();
        }

        void SavePosition()
        {
            if (_saveKey == null) return;
            PlayerPrefs.SetFloat(_saveKey + ".x", transform.localPosition.x);
            PlayerPrefs.SetFloat(_saveKey + ".y", transform.localPosition.y);
        }
    }
}
