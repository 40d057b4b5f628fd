namespace Obmelia.PlayScene
{
    // The skin a half body starts from for an emotion
    [System.Serializable]
    public class HalfBodySpineEmotionData
    {
        public HalfBodyEmotion Emotion;
        public string InitialSkin;
    }
}
