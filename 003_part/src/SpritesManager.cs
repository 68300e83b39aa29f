/*
 * Hands out one Sprite per name through a lazily created singleton. The first request for a name
 * creates an empty Sprite that carries only that name and caches it. Every later request for the
 * same name returns that same object.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The UI's sprites by name, each made once.
/// </summary>
public class SpritesManager
{
    static SpritesManager m_instance;
    Dictionary<string, Sprite> m_sprites = new Dictionary<string, Sprite>();

    public static SpritesManager Instance
    {
        get
        {
            if (m_instance == null)
                m_instance = new SpritesManager();
            return m_instance;
        }
    }

    public Sprite GetSprite(string name)
    {
        Sprite sprite;
        // A miss loads no asset. The new sprite has its name set and nothing else.
        if (!m_sprites.TryGetValue(name, out sprite))
        {
            sprite = new Sprite();
            sprite.name = name;
            m_sprites[name] = sprite;
        }
        return sprite;
    }

    public static Sprite GetSprite_Static(string name)
    {
        return Instance.GetSprite(name);
    }
}
