/*
 * Removes grayout from every character when this message arrives. For each character it walks all
 * GameObjects under the child graphic's canvas. On each one named CharacterController it disables
 * and destroys every AdvCharacterGrayout component along with its toner. The method reads only the
 * engine from the message.
 */
using UnityEngine;

namespace Utage
{
    /// <summary>
    /// サンプルのメッセージ受け取り関数
    /// </summary>
    [AddComponentMenu("Utage/ADV/Examples/SampleCharacterGrayOutControllerRecieveMessage")]
    public class SampleCharacterGrayOutControllerRecieveMessage : MonoBehaviour
    {
        /// <summary>
        /// グレイアウトを戻すメッセージ
        /// </summary>
        /// <param name="message">キャラクター名と話者の特殊フラグ</param>
        public void ChangeNoGrayoutCharancter(AdvCommandSendMessageByName message)
        {
            //Character回し
            foreach (AdvCharacter character in message.AdvEngine.CharacterManager.Characters)
            {
                //Gameobject回し
                foreach (var gameobject in character.Graphic.ChildGraphicObject.CanvasGameObject.AllGameObjects)
                {
                    //オブジェクト名比較
                    if (gameobject.name == "CharacterController")
                    {
                        //コンポーネントを入れるかどうか判別するために取得する
                        var graphicComponents = gameobject.GetComponents<AdvCharacterGraphicControllerBase>();

                        // Objects with no graphic controller components are skipped.
                        if (null != graphicComponents && 0 < graphicComponents.Length)
                        {
                            //null出ないのは入ってる状態なら取得する
                            foreach (var graphicComponent in graphicComponents)
                            {
                                var comp = graphicComponent as AdvCharacterGrayout;

                                // Controllers of other types are left in place.
                                if (null == comp) continue;

                                //消しておく
                                comp._toner.Enabled = false;
                                // Each object is disabled before Destroy because Unity applies
                                // Destroy only at the end of the frame; this stops the grayout
                                // from acting in the meantime.
                                Destroy(comp._toner);
                                comp.enabled = false;
                                Destroy(comp);
                            }
                        }
                    }
                }
            }
        }
    }
}
