using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Obmelia.PlayScene.MiniGame
{
    // The watering side of a game field: the plants watered in turn, their soil moisture and the gauge showing it
    public partial class MiniGameField
    {
        public enum FieldType { Pot, LittlePot }

        public class PlantData
        {
            public FieldType FieldType;
            public float Moisture;
        }

        public class WateringCan
        {
            public GameObject _findPoint;
        }

        public readonly List<PlantData> _plants = new() { new() { FieldType = FieldType.Pot }, new() { FieldType = FieldType.LittlePot } };
        public int _wateringIndex;
        public readonly WateringCan _wateringCan = new();
        public Slider _waterTimeBar;
        public Image _waterCleanMask;
        public bool WaterTestMode;
        // The water given in the last pour
        public int WaterTC;

        public float FieldMaxWaterAmount => _fieldMaxWaterAmount;
        public PlantData PreparePlantData => _plants[_wateringIndex];
        // The water level as a percentage (the sink's field keeps what was left in its basin)
        public int CurrentPercentage => CurrentFieldIndexOfWaterTC;

        public void SetNextWateringIndex() => _wateringIndex = (_wateringIndex + 1) % _plants.Count;

        public void FieldWaterSliderUpdate()
        {
            if (_waterCleanMask != null) _waterCleanMask.fillAmount = PreparePlantData.Moisture / FieldMaxWaterAmount;
        }

        // What is left in the soil after a watering (it dries from there)
        public void StartRemainWater(PlantData plant, float amount)
        {
            plant.Moisture = amount;
            FieldWaterSliderUpdate();
        }

        public void StartRemainWater(FieldType fieldType, float amount, bool refresh)
        {
            var plant = _plants.Find(p => p.FieldType == fieldType);
            if (plant != null) plant.Moisture = amount;
            if (refresh) FieldWaterSliderUpdate();
        }
    }
}
