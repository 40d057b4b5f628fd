/*
 * Wraps a predicate's function in a Conditional that only the nested Builder can create, because
 * the constructor is private. Evaluate calls the function again on every check.
 */
using System;

namespace Obmelia.PlayScene.Manager
{
    // A condition built from a predicate; evaluated each time it is checked.
    public class Conditional
    {
        public readonly Predicate _predicate;

        Conditional(Predicate predicate) => _predicate = predicate;

        /// <summary>
        /// Throws if the predicate was built with a null function.
        /// </summary>
        public bool Evaluate() => _predicate.Func();

        public class Predicate
        {
            public readonly Func<bool> Func;

            public Predicate(Func<bool> func) => Func = func;
        }

        public class Builder
        {
            readonly Predicate _predicate;

            public Builder(Predicate predicate) => _predicate = predicate;

            public Conditional Build() => new(_predicate);
        }
    }
}
