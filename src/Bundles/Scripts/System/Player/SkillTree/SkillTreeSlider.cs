/*
 * Keeps a pool of grid items for a skill tree's progress display. The first Init builds the pool
 * from the prefab, the grid parent and the pool parent. Later calls pass the grid parent to the
 * pool's CopyTo instead of creating a new pool.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Obmelia.PlayScene
{
    public class SkillTreeSlider : MonoBehaviour, IInitializable<int>
    {
        [SerializeField] public SkillTreeSliderGrid _gridPrefab;
        [SerializeField] public Transform _gridParent;
        [SerializeField] public Transform _gridPoolParent;
        
        public ObjectPool<SkillTreeSliderGrid> ValuePool;
        public List<SkillTreeSliderGrid> ValueItems;

        public void Init(int maxValue)
        {
            if (ValuePool == null)
                ValuePool = new ObjectPool<SkillTreeSliderGrid>(_gridPrefab, _gridParent, _gridPoolParent);
            else
                ValuePool.CopyTo(_gridParent);
        }

        public void SetValue(int value)
        {
        }
    }
}
