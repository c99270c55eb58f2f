namespace GarriVio
{
    /// <summary>
    /// 设置进度条的进度条
    /// </summary>
    /// <param name="value"></param>
    public delegate void SetProgressValueDelegate(int value);
    /// <summary>
    /// 设置进度条当前最大值
    /// </summary>
    /// <param name="value"></param>
    public delegate void SetProgressMaxValueDelegate(int value);
    /// <summary>
    /// 设置进度条文本框文本
    /// </summary>
    /// <param name="text"></param>
    public delegate void SetSatuesTextDelegate(string text);
    /// <summary>
    /// 进度条是否可见
    /// </summary>
    /// <param name="visible"></param>
    public delegate void SetProgressBarVisibleDelegate(bool visible);
    
    /// <summary>
    /// 文本框是否可见
    /// </summary>
    /// <param name="visible"></param>
    public delegate void SetSatuesVisibleDelegate(bool visible);
    /// <summary>
    /// 设置右下角按钮是否可用
    /// </summary>
    /// <param name="visible"></param>
    public delegate void SetBtnDownEnabledDelegate(bool visible);
}
