using System;

namespace Obmelia.PlayScene.Home.LivingRoom
{
    // A placeholder ("[时间]") and the text it stands for, evaluated when used.
    public class LocalizationParameter
    {
        public readonly string Key;
        public readonly Func<string> Value;

        public LocalizationParameter(string key, Func<string> value)
        {
            Key = key;
            Value = value;
        }
    }
}
