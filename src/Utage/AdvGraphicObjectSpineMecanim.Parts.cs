using System;
using System.Collections.Generic;
using Spine.Unity;

namespace Utage
{
    // An animation the character's skeleton is allowed to play
    [Serializable]
    public class SpineAnimationData
    {
        public string name;
    }

    public partial class AdvGraphicObjectSpineMecanim
    {
        // Finds the skeleton of the graphic when it was not linked
        public void Setup(AdvGraphicInfo graphic)
        {
            // Unity's bool test also treats a destroyed component as missing. The search includes
            // inactive children.
            if (!skeletonMecanim) skeletonMecanim = GetComponentInChildren<SkeletonMecanim>(true);
            // ??= keeps a list that is already assigned.
            spineAnimationDatas ??= new List<SpineAnimationData>();
        }
    }
}
