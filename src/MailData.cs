using UnityEngine;
/// <summary>
/// Plain record for one mail; every field defaults to null or zero until filled.
/// </summary>
public class MailData
{
    /// 邮件id
    public int m_nID;
    /// 发送者
    public string m_strSender;
    /// 邮件主题
    public string m_strTopic;
    /// 邮件内容
    public string m_strContent;
    /// 附件描述
    public string m_strDescribe;
}
