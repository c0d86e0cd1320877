/*
 * In-game HUD that, on each update call, shows rope depth, caught fish over strength, and the bomb
 * count from GL_Game, and fires a bomb from its button. It switches the depth and fish texts to
 * white past 200 m and back to dark grey at 200 or less. A flag tracks the current color so
 * recoloring happens only on a crossing. FishingGoldView spawns a reward text at the hook that
 * fades out over half a second while being moved 100 units down, and is then destroyed.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UI;

public class Win_Game : Window_Base_UGUI
{
    public Win_Game()
    {

    }
    
    /// <summary>
    /// True while the white deep-water colors are applied. It lets update recolor only when the
    /// depth crosses 200.
    /// </summary>
    bool isMoreDeepThan200;
    public override void Refresh()
    {
        // Resets to the shallow color, dark grey at 44/255 per channel, and clears the depth text.
        ChangeTextColorByDeep(new Color(44f / 255, 44f / 255, 44f / 255));
        setText("text_deepNum", string.Empty);
    }

    public override void update()
    {
        int depth = Mono_Singleton<GL_Game>._instance.CurFishRopeLength;
        // Depths under 10 show nothing: 9 gives an empty text and 10 gives -10m.
        if (depth >= 10)
        {
            setText("text_deepNum", "-" + depth + "m");
        }
        else
        {
            setText("text_deepNum", string.Empty);
        }
        // Shows caught fish over strength, for example 3/10.
        setText("text_fishNum", Mono_Singleton<GL_Game>._instance.CurFishNumber+ "/" + Mono_Singleton<GL_Game>._instance.StrengthValue);
        setText("text_torNum", Mono_Singleton<GL_Game>._instance.GameBombNumber);
        
        bool isUsing = Mono_Singleton<GL_Game>._instance._fisherman._fishingGear._bomb.isUsingBomb;
        // The bomb button is disabled while a bomb is in use.
        setButtonInteractable("btn_tor", !isUsing);

        // At 201 the texts turn white once; back at 200 or below they return to dark grey once.
        if (Mono_Singleton<GL_Game>._instance.CurFishRopeLength > 200 && !isMoreDeepThan200)
        {
            Debug.Log(">200");
            ChangeTextColorByDeep(Color.white);
            isMoreDeepThan200 = true;
        }
        else if (Mono_Singleton<GL_Game>._instance.CurFishRopeLength <= 200 && isMoreDeepThan200)
        {
            Debug.Log("<200");
            ChangeTextColorByDeep(new Color(44f / 255, 44f / 255, 44f / 255));
            isMoreDeepThan200 = false;
        }

    }

    protected override void InitUI()
    {
        rigistTexts("text_fishNum", "text_torNum", "text_deepNum", "reward");
        rigistButtons("btn_tor");
        rigistGameObjects("reward", "reward_root");
        rigistImages("img_numFish");
    }

    public override void OnClickButton(GameObject go)
    {
        if (go == getUIGameObject<UnityEngine.UI.Button>("btn_tor"))
        {
            // The click is ignored only when no bombs remain and the state is WaterDown. In any
            // other state, the request passes through even with zero bombs.
            if (Mono_Singleton<GL_Game>._instance.GameBombNumber <= 0 && Mono_Singleton<GL_Game>._instance.GameState == EGameState.WaterDown)
                return;
            Vector3 pos = getUIGameObject<UnityEngine.UI.Button>("btn_tor").transform.position;
           
            Camera cam = UIUtils.GetUGUICam();
            if (cam != null)
            {
                // The button's world position becomes screen coordinates through the UI camera;
                // nothing happens without that camera.
                Mono_Singleton<GL_Game>._instance._fisherman.ReceiveBomb(cam.WorldToScreenPoint(pos));
                Time.timeScale = 1f;

                Debug.Log("using bomb!!!");
            }
        }
    }

    public void FishingGoldView(int value,EFishType fishType = EFishType.Normal,bool isBadFish = false)
    {
        // Clones the reward template under reward_root. The hook's world position is then written
        // as the clone's local position.
        GameObject gold = GameObject.Instantiate<GameObject>(getGameObject("reward"));
        gold.transform.parent = getGameObject("reward_root").transform;

        Vector3 pos = Mono_Singleton<GL_Game>._instance._fisherman._fishingGear._fishhook.transform.position;

        gold.transform.localPosition = pos;
        gold.transform.rotation = Quaternion.identity;
        gold.transform.localScale = Vector3.one;

        string goldSuffix = string.Empty;
        Text goldText = gold.GetComponent<Text>();
        // A bad catch shows -$value with no suffix. Otherwise the text is +$value plus RARE! for
        // the golden type or WARNING! for the bad type, so 50 golden gives +$50 with RARE! on a
        // new line.
        if (isBadFish)
        {
            goldText.text = "-$" + value;
        }
        else 
        {
            switch (fishType)
            {
                case EFishType.Normal:
                    break;
                case EFishType.Golden:
                    goldSuffix = "\nRARE!";
                    break;
                case EFishType.Bad:
                    goldSuffix = "\nWARNING!";
                    break;
               
            }
            goldText.text = "+$" + value + goldSuffix;
        }

        // Color follows fishType only, so isBadFish with a Normal type still shows white.
        if (fishType == EFishType.Bad)
        {
            goldText.color = Color.red;
        }
        else if (fishType == EFishType.Golden)
        {
            goldText.color = Color.yellow;
        }
        else
        {
            goldText.color = Color.white;
        }
        // Both coroutines last 0.5 s: one fades the text, and the other moves it toward a point
        // 100 units lower.
        StartCoroutine(GoldVanish(0.5f, gold));
        StartCoroutine(UIUtils.MoveObject_Time(gold, gold.transform.localPosition, gold.transform.localPosition + Vector3.down * 100, 0.5f));
    }

    /// <summary>
    /// Lowers alpha linearly from 1 to 0 over time seconds, then destroys the object. With time 0.5
    /// at about 60 fps, alpha is near 0.97 after the first frame, and Lerp clamps the last step to
    /// 0.
    /// </summary>
    IEnumerator GoldVanish(float time, GameObject obj)
    {
        float dur = 0f;

        while (dur < time)
        {
            dur += Time.deltaTime;

            float value = Mathf.Lerp(1f, 0, dur / time);

            Color col = obj.GetComponent<Text>().color;

            col = new Color(col.r, col.g, col.b, value);
            obj.GetComponent<Text>().color = col;

            yield return null;
        }
        Destroy(obj);
        yield return null;
    }

    public void ChangeTextColorByDeep(Color col)
    {
        setTextColor("text_fishNum", col);
        setTextColor("text_deepNum", col);
        setImageColor("img_numFish", col);
    }

}
