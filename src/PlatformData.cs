using UnityEngine;

/// <summary>
/// 包含如下：1. 支付接口的标识；2. 接口是否是测试状态；3. 所属渠道号
/// </summary>
public class PlatformData
{
    ///支付接口标识
    public int pay_code;
    ///支付接口类型 1 = 测试；2 = 正式
    public int isDebug;
    ///所属渠道号
    public int channel;
}
