// Stand-in for the game engine (Unity): loading of the project's assets. The art is not in the
// project, so a sprite is a blank placeholder named after its path.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Resources
    {
        private static readonly Dictionary<string, Sprite> s_sprites = new Dictionary<string, Sprite>();

        public static T Load<T>(string path) where T : Object
        {
            if (typeof(T) != typeof(Sprite))
            {
                return null;
            }
            if (!s_sprites.TryGetValue(path, out Sprite sprite))
            {
                sprite = new Sprite { name = path };
                s_sprites[path] = sprite;
            }
            return (T)(Object)sprite;
        }
    }
}
