/// <summary>
/// One chat line as the talk window shows it.
/// </summary>
public class TalkData
{
    public string pComment;     //对话内容
    public string pName;        //说话人
    public uint pHeadIcon;      //头像（英雄ID）
    public long lTimeTick;      //时间（Ticks）
}
