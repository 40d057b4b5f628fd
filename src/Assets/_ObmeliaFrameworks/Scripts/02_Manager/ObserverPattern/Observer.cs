using System;

namespace Obmelia
{
    public class Observer
    {
        public string _name;
        public Action _action;

        public string Name => _name;
    }

    public class Observer<T>
    {
        public string _name;
        public Action<T> _action;

        public string Name => _name;
    }
}
