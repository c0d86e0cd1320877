/*
 * Runs the end-of-round payout screen: a per-fish count-up animation, then the round's bonus total
 * and best score, plus a money counter and two collect buttons. A caller starts the sequence
 * through AnimDo with one amount per fish. NumDo steps through that list, and for each entry it
 * starts a floating label (OnceDo) and a running-total tween (TotalDo); it then hands over to
 * EarningsDo. Refresh must run before btn_collect2 is clicked, because it stores the timestamp
 * that both the ad check and the later PlayAD use. It also records ad availability in GL_Game, and
 * update reads that flag every frame to enable the button.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Win_GameEndEarnings : Window_Base_UGUI
{
    public AnimationCurve jumpEarningCurve;


    /// <summary>
    /// Set in Refresh and reused in OnClickButton, so the ad is played with the same timestamp its
    /// availability was checked against.
    /// </summary>
    long _timestamp;

    /// <summary>
    /// Last value drawn in t_money; ChangeMoney compares it with GL_Game.MoneyValue every frame to
    /// decide whether to start a count tween.
    /// </summary>
    int curMoney = 0;

    public Win_GameEndEarnings()
    {
    }

    public override void Refresh()
    {
        setText("t_total", 0);
        // Seeding curMoney here means the first update sees no difference, so the amount appears
        // at once instead of counting up.
        curMoney = Mono_Singleton<GL_Game>._instance.MoneyValue;
        setText("t_money", curMoney);

        _timestamp = Mono_Singleton<GL_CoreData>._instance.Timestamp;
        bool isAvailable = Singleton<GL_AD_Logic>._instance.IsAvailableAD(GL_ConstData.AD_GameOverMulti, _timestamp, 1);
        // The result is kept in GL_Game, not locally; update reads it back through
        // IsGameOverMulti, and OnClickButton clears it after playing the ad.
        Mono_Singleton<GL_Game>._instance.SetLoadGameOverMulti(isAvailable);
    }
    public override void update()
    {
        ChangeMoney();

        bool isGameOverMulti = Mono_Singleton<GL_Game>._instance.IsGameOverMulti();
        setButtonInteractable("btn_collect2", isGameOverMulti);

        // Re-evaluated every frame, so a subscription that starts while the window is open shows
        // the obj_numx2 marker right away.
        getGameObject("obj_numx2").SetActive(Mono_Singleton<GL_CoreData>._instance._isSubscription);
    }


    protected override void InitUI()
    {
        rigistTexts(new string[] { "t_bestNum", "t_earnings", "t_total", "t_once", "t_money" });

        rigistGameObjects(new string[] { "earnings_root", "t_once", "t_once_root", "anim_root", "obj_numx2" });

        rigistButtons(new string[] { "btn_collect1", "btn_collect2" });
    }

    public void AnimDo(List<int> list)
    {
        int fishCount = Mono_Singleton<GL_Game>._instance.CurFishNumber;
        // The curve maps the caught-fish count, converted to float, to the duration of the whole
        // count-up.
        float time = this.jumpEarningCurve.Evaluate(fishCount);
        Debug.Log("earn time :" + time);
        StartCoroutine(NumDo(time, list));
    }

    private void EarningsDo()
    {
        getGameObject("anim_root").SetActive(false);
        getGameObject("earnings_root").SetActive(true);

        int sum = 0;
        // The displayed total comes from the fisherman's _bonusMoneys, not from the list animated
        // in NumDo; an empty collection shows +$0.
        foreach (int value in Mono_Singleton<GL_Game>._instance._fisherman._bonusMoneys)
        {
            sum += value;
        }

        setText("t_earnings", "+$" + sum);
        string besttip;
        // Only CN gets a localized prefix; every other language uses the English one.
        if (Mono_Singleton<GL_CoreData>._instance.Language == ELanguage.CN)
        {
            besttip = "最高分: ";
        }
        else
        {
            besttip = "BEST: ";
        }
        setText("t_bestNum", besttip + Mono_Singleton<GL_Game>._instance.BestLap);
    }

    IEnumerator NumDo(float time, List<int> fishList)
    {
        float interval = 0;
        // One entry gets the whole time; otherwise time is split into Count - 1 gaps. Example: 2 s
        // and 5 fish give 0.5 s per step. An empty list skips the loop and goes straight to the 1
        // s pause.
        if (fishList.Count <= 1)
        {
            interval = time;
        }
        else
        {
            interval = time / (fishList.Count - 1);
        }

        int curFishIndex = 0;
        int sum = 0;
        // The loop waits Count times, so 5 fish at 0.5 s take 2.5 s, one interval more than time;
        // each label lives interval + 0.6 s, so consecutive labels overlap.
        while (curFishIndex < fishList.Count)
        {
            string str = fishList[curFishIndex].ToString();
            StartCoroutine(OnceDo(str, 100f, interval));
            // Tweens from the sum before this fish to the sum after it, so each tween continues
            // where the last ended; sum advances only after the tween starts.
            StartCoroutine(TotalDo(sum, sum + fishList[curFishIndex], interval));
            sum += fishList[curFishIndex];
            yield return new WaitForSeconds(interval);
            ++curFishIndex;
        }

        // Gives the last total tween and labels time to finish before the animation root is
        // swapped for the earnings panel.
        yield return new WaitForSeconds(1f);

        EarningsDo();

        yield return null;
    }

    IEnumerator TotalDo(int startNum, int endNum, float time)
    {
        float dur = 0;

        // With time 0 the loop never runs and t_total keeps its text; otherwise the clamp makes
        // the last frame write exactly endNum.
        while (dur < time)
        {
            dur += Time.deltaTime;
            if (dur > time)
            {
                dur = time;
            }

            float res = Mathf.Lerp(startNum, endNum, dur / time);
            setText("t_total", "+$" + (int)res);

            // Mathf.Lerp clamps t to 0..1, so the scale reaches 2 at half the duration and holds;
            // at dur = time/4, t = 0.5 and the scale is 1.5.
            float s = Mathf.Lerp(1f, 2f, (dur * 2) / time);
            getUIGameObject<Text>("t_total").transform.localScale = new Vector3(s, s, 1f);

            yield return null;
        }

        yield return null;
    }

    IEnumerator OnceDo(string moneyNum, float jumpHeight, float onceDur)
    {
        GameObject once = getGameObject("t_once");
        GameObject root = getGameObject("t_once_root");

        // Clones the template under t_once_root and resets its local transform so every label
        // starts at the root's origin at unit scale.
        GameObject obj = GameObject.Instantiate(once, root.transform);
        obj.transform.localPosition = Vector3.zero;
        obj.transform.localRotation = Quaternion.identity;
        obj.transform.localScale = Vector3.one;

        obj.GetComponent<Text>().text = "+$" + moneyNum;

        StartCoroutine(UIUtils.MoveObject_Time(obj, obj.transform.localPosition, obj.transform.localPosition + Vector3.up * jumpHeight, onceDur));
        // The fade lasts a fixed 0.5 s, independent of onceDur, while the rise lasts onceDur.
        StartCoroutine(UIUtils.TextAlpha_Change(obj.GetComponent<Text>(), 1f, 0f, 0.5f));

        // Waiting onceDur + 0.6 s outlasts both the rise and the fade before the clone is
        // destroyed.
        yield return new WaitForSeconds(onceDur + 0.6f);

        GameObject.Destroy(obj);

        yield return null;
    }

    public override void OnClickButton(GameObject go)
    {
        if (go == getUIGameObject<Button>("btn_collect1"))
        {
            Mono_Singleton<GL_Game>._instance.BonusSettlement_CallBack(1);
        }
        else if (go == getUIGameObject<Button>("btn_collect2"))
        {
            // Rechecked at click time; if it no longer holds, the network-error window opens
            // instead of an ad.
            if (Mono_Singleton<GL_Game>._instance.IsGameOverMulti())
            {
                Singleton<GL_AD_Logic>._instance.PlayAD(GL_ConstData.AD_GameOverMulti, _timestamp);
                // Clearing the flag disables btn_collect2 on the next update, so one availability
                // check leads to at most one ad.
                Mono_Singleton<GL_Game>._instance.SetLoadGameOverMulti(false);
            }
            else
            {
                UGUIManager.Instance.ShowUI(UI_Path.Win_ErrorNetwork, null, false);
            }
        }
    }


    //======背景金额
    void ChangeMoney()
    {
        if (curMoney == Mono_Singleton<GL_Game>._instance.MoneyValue)
        {
            return;
        }

        // Tweens over 0.3 s; curMoney jumps to the target at once so the same change doesn't start
        // another tween on the next frame.
        StartCoroutine(NumChange(curMoney, Mono_Singleton<GL_Game>._instance.MoneyValue, 0.3f));
        curMoney = Mono_Singleton<GL_Game>._instance.MoneyValue;
    }

    IEnumerator NumChange(int startNum, int endNum, float time)
    {
        float dur = 0;

        while (dur < time)
        {
            dur += Time.deltaTime;
            if (dur > time)
            {
                dur = time;
            }

            float res = Mathf.Lerp(startNum, endNum, dur / time);
            setText("t_money", (int)res);

            yield return null;
        }

        yield return null;
    }

    IEnumerator NumEffect(GameObject root, Vector3 startPos, Vector3 endPos, float time, float alpha_start, float alpha_end, float alpha_time)
    {
        float dur = 0;
        while (dur <= time)
        {
            dur += Time.deltaTime;
            root.transform.localPosition = Vector3.Lerp(startPos, endPos, dur / time);
            yield return null;
        }

        dur = 0;
        while (dur <= time)
        {
            dur += Time.deltaTime;
            float value = Mathf.Lerp(alpha_start, alpha_end, dur / alpha_time);
            Text text = root.GetComponent<Text>();
            if (text != null)
            {
                text.color = new Color(text.color.r, text.color.g, text.color.b, value);
            }

            yield return null;
        }

        yield break;
    }
}
