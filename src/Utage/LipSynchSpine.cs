/*
 * Lip-syncs a Spine character by playing Animator states on layer 1 picked from the speaker's
 * volume. A coroutine repeats the pick once per frame, and OnStopLipSync puts the layer back on
 * "mouth3".
 */
using Spine;
using Spine.Unity;
using System.Collections;
using UnityEngine;
using Event = Spine.Event;

namespace Utage
{
    /// <summary>
    /// LipSynch for Spine
    /// </summary>
    [AddComponentMenu("Utage/Lib/UI/LipSynchSpine")]
    public class LipSynchSpine : LipSynch2d
    {
        //スケルトン
        public SkeletonMecanim skeletonMecanim = default;

        //スケルトン
        public SkeletonMecanim SkeletonMecanim => skeletonMecanim;

        /// <summary>
        /// The process that updates the mouth at regular intervals according to the volume 
        /// </summary>
        public override IEnumerator CoUpdateLipSync()
        {
            // Loops until the coroutine is stopped from outside, yielding one frame per pass.
            while (true)
            {
                if (resourceData.LipSynchData.IsVoiceDataEmpty)
                {
                    //ボイスデータがない場合
                    GetComponent<Animator>().Play("mouth3", 1);
                }
                else
                {
                    if (!runtimeData.MouthSpeaker.IsPlaying())
                    {
                        //ボリュームを0にする。
                        GetComponent<Animator>().Play("mouth3", 1);
                    }
                    else
                    {
                        //オーディオの音量
                        float volume = runtimeData.MouthSpeaker.Volume;
                        string mouthName = "mouth3";
                        // Thresholds: volume 0.05 gives "mouth1", 0.2 gives "mouth2", 0.5 gives
                        // "mouth3"; a negative volume matches no branch and keeps the default
                        // "mouth3".
                        if (0.0f <= volume && volume < 0.1f)
                        {
                            mouthName = "mouth1";
                        }
                        else if (0.1f <= volume && volume < 0.3f)
                        {
                            mouthName = "mouth2";
                        }
                        else if (0.3f <= volume)
                        {
                            mouthName = "mouth3";
                        }

                        // Every Play call in this class targets layer index 1.
                        GetComponent<Animator>().Play(mouthName, 1);
                    }
                }

                yield return null;
            }
        }

        public override void OnStopLipSync()
        {
            // Uses the same state as the loop's silent cases, so stopping matches the no-voice
            // pose.
            GetComponent<Animator>().Play("mouth3", 1);
        }
    }
}
