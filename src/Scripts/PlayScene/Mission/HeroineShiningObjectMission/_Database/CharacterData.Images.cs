using System;
using System.Collections.Generic;
using System.Linq;

namespace Obmelia.PlayScene
{
    public partial class CharacterData
    {
        // Paths of her standing images
        public Dictionary<ImageID, string> ImagePaths => Enum.GetValues<ImageID>().ToDictionary(id => id, id => $"Images/Character/{Key}/{id}");
    }
}
