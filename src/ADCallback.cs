/// <summary>
/// Callback contract for video ad events: shown, completed, failed and closed, each receiving an
/// integer argument.
/// </summary>
public interface ADCallback
{
    /**
     * 视频广告播放完成回调
     */
    void onVideoComplete(int i);

    /**
     * 视频广告播放失败回调
     */
    void onVideoFailed(int i);

    /**
     * 视频广告关闭回调
     */
    void onVideoClose(int i);

    /**
     * 视频广告显示回调
     */
    void onVideoShow(int i);
}
