/// <summary>
/// 聊天界面频道按钮
/// </summary>
public enum ChatUIOptionBtn
{
    BtnWorld,
    BtnPerson,
    BtnSystem
}
