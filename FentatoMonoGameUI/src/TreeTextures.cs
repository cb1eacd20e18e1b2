using TexturePackerLoader;

namespace Fentato.MonoGameUI
{
    /// <summary>
    /// The looks of a tree panel's expand buttons.
    /// </summary>
    public static class TreeTextures
    {
        public static SpriteFrame ButtonNormal;
        public static SpriteFrame ButtonActive;
        public static SpriteFrame ButtonSelected;
        public static SpriteFrame Plus;
        public static SpriteFrame Minus;
    }
}
