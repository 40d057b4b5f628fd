// Stand-in for Beebyte Obfuscator (namespace Beebyte.Obfuscator): its attribute, a no-op here.
using System;

namespace Beebyte.Obfuscator
{
    [AttributeUsage(AttributeTargets.All)]
    public class SkipRenameAttribute : Attribute { }
}
