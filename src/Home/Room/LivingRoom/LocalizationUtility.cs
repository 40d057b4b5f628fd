/*
 * Keeps one global list of pushed placeholders. Apply replaces each key with its value function's
 * current result, in push order. Disposing a push handle removes that parameter again.
 */
using System;
using System.Collections.Generic;

namespace Obmelia.PlayScene.Home.LivingRoom
{
    // Placeholders filled in the lines shown while they are pushed (until the returned handle is disposed).
    public static class LocalizationUtility
    {
        public static readonly List<LocalizationParameter> _parameters = new();

        public static IDisposable PushParameters(LocalizationParameter parameter)
        {
            _parameters.Add(parameter);
            return new Pop(parameter);
        }

        public static string Apply(string text)
        {
            // Values are computed anew on every call; a null text stays null.
            foreach (var parameter in _parameters) text = text?.Replace(parameter.Key, parameter.Value());
            return text;
        }

        sealed class Pop : IDisposable
        {
            readonly LocalizationParameter _parameter;
            public Pop(LocalizationParameter parameter) => _parameter = parameter;
            /// <summary>
            /// Only the first matching entry is removed, so a parameter pushed twice needs two
            /// disposals.
            /// </summary>
            public void Dispose() => _parameters.Remove(_parameter);
        }
    }
}
