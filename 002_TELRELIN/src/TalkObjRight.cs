/// <summary>
/// Chat bubble on the right side; the same widgets as the left one, mirrored in its prefab.
/// </summary>
public class TalkObjRight : TalkObjLeft
{
}
