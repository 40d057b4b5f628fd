/*
 * Binds a button's click to EnterNumber with its id. Init first removes earlier listeners, so
 * repeated Init and Refresh calls leave exactly one listener.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Obmelia.PlayScene.MiniGame.EnterPassword
{
    public class PasswordNumberButton : AdvButton, IInitializable<EnterPassword, int>
    {
        public void Init(EnterPassword enterPassword, int id)
        {
            OnClick.RemoveAllListeners();
            OnClick.AddListener(() => enterPassword.EnterNumber(id));
        }
    }
}
