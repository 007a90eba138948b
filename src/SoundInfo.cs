using UnityEngine;

/// <summary>
/// SoundInfo数据对象
/// </summary>
[System.Serializable]
public class SoundInfo
{
    /// <summary>
    /// 音效id
    /// </summary>
    public Enums.SoundId id;
    /// <summary>
    /// 音效类型
    /// </summary>
    public Enums.SoundType type;
    /// <summary>
    /// 音频剪辑对象
    /// </summary>
    public AudioClip clip;
}
