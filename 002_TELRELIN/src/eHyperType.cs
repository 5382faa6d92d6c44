/// <summary>
/// How UISprite.SetIconEx finds the atlas; PureAtlas: the atlas alone, by its name.
/// </summary>
public enum eHyperType
{
    PureAtlas,
}
