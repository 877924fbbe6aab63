/*
 * Shows a scrolling list of shop level buttons, resetting the scroll to the top and revealing the
 * buttons with a short stagger.
 */
using UnityEngine;
using SmartLocalization.Editor;

public class HorizontalShopLevelItem : HorizontalScrollItem
{
    [SerializeField]
    private ShopButtonItem[] levels;
    [SerializeField]
    private LocalizedTextPro3D[] texts;
    private int textLength;

    bool checkMask = false;

    public override void Init(int numberData)
    {
        checkMask = DataController.PlayerData.GetLanguage() == "ru";
        scroll.Value = 0;
        OnScrollValueChanged();

        int currlev = DataController.PlayerData.GetCurrentLevel();
        int bonusLev = DataController.PlayerData.GetBonusLevel(0);
        float offs = -1.4f;
        
        for (int i = 0; i < levels.Length; i++)
        {
            if(i != 0) offs = offs - 1.4f;
            // i/5 is integer division, so buttons come in groups of five: i 0–4 wait 0.1 s, and i
            // 5–9 wait 0.13 s.
            levels[i].Show(0.1f + (i/5)*0.03f);
        }
        // offs ends at -1.4 times the button count, so the length is 1.4·n + 1; for three buttons
        // offs is -4.2 and the length is 5.2.
        scroll.ContentLength = Mathf.Abs(offs - (1f));
    }

    void Update()
    {
        if(!checkMask) return;
    }

    public override void HideAnim()
    {
        base.HideAnim();
        for (int i = levels.Length - 1; i >= 0; i--)
        {
            levels[i].Hide(0);
        }
    }
}
