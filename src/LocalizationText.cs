/*
 * A UI Text that treats its content as a template, where each key between a pair of '#' is
 * replaced by its localized string and all other characters are kept. It re-renders when enabled
 * and on each language-change event, and unsubscribes when disabled.
 */
using UnityEngine.UI;

public class LocalizationText:Text
{
    //存储key值
    private string keyStr;
    protected override void OnEnable()
    {
        if (MonoSingleton<EventManager>.Instance != null)
        {
            MonoSingleton<EventManager>.Instance.AddEvent(EventKey.EventLanguageChange, RefreshText);
            RefreshText();
        }
        
        base.OnEnable();
    }
    
    protected override void OnDisable()
    {
        if (MonoSingleton<EventManager>.Instance != null)
        {
            MonoSingleton<EventManager>.Instance.DelEvent(EventKey.EventLanguageChange, RefreshText);
        }
        
        base.OnDisable();
    }

    protected void RefreshText()
    {
        //如果为空,就记录第一次原语言
        if (string.IsNullOrEmpty(keyStr))
        {
            // The first text seen is kept as the template, because text is overwritten with the
            // rendered result below.
            keyStr = text;
        }
        
        //字符融合
        var finalStr = string.Empty;
        
        var readStr = keyStr;

        // "-1" means outside a key, and empty means just after an opening '#'. For example, "Hi
        // #k#!" renders as "Hi " + GetString("k") + "!", and an unclosed key at the end is
        // dropped.
        var key = "-1";

        foreach (var a in readStr)
        {
            if (a == '#' && key == "-1")
            {
                key = string.Empty;
            }
            else if (a == '#' && key != "-1")
            {
                if (key != string.Empty)
                {
                    finalStr += MonoSingleton<LocalizationManager>.Instance.GetString(key);
                    key = "-1";
                } 
            }
            else if(a != '#' && key != "-1")
            {
                key += a;
            }
            else
            {
                finalStr += a;
            }
        }
        text = finalStr;
    }

    // 防止在执行国际化之前，已经更改了文本内容的特殊情况。
    public void SetText(string str)
    {
        keyStr = str;
        //重新执行国际化
        RefreshText();
    }
}
