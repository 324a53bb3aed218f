/// <summary>
/// 图片公告
/// </summary>
public class ImageNotice
{
    public string PhoneImgUrl;          // 手机图片地址(相对 WebAssetbundlePath)
    public string WebUrl;               // 点击打开的网页，空则不打开
}
