/*
 * Handles taps on menu and game buttons, dispatching on this object's name. Pressing a button dims
 * it unless GmMng.ClickFlag is set. Releasing restores the colour and acts only when the release
 * point lands on a collider of the same name and ClickFlag is false. Each action forwards a
 * message by name to GameScene (the GmMng object) and often shows or hides the ADG banner. Buttons
 * that lead away from play set ClickFlag first, so further taps are ignored until GmMng clears it.
 */
using UnityEngine;

public class GmMenu : MonoBehaviour
{
    public GameObject GameScene;
    private Vector3 TapPoint;
    private Collider2D Collider2d;

    void OnMouseDown()
    {
        if (!GmMng.ClickFlag)
        {
            gameObject.GetComponent<SpriteRenderer>().color = new Color(0.8f, 0.8f, 0.8f, 1);
        }
    }

    void OnMouseUp()
    {
        // Uses the release position rather than the press position, so dragging off the button
        // before letting go cancels the action.
        TapPoint = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        Collider2d = Physics2D.OverlapPoint(TapPoint);
        // The colour is restored even when the tap is rejected, so a button pressed while
        // ClickFlag was false never stays dimmed.
        gameObject.GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 1);

        if (!GmMng.ClickFlag && Collider2d != null && Collider2d.name == this.name)
        {
            // Sound plays only when the saved setting is 0.
            if (PlayerPrefs.GetInt("setSoundFlag") == 0)
            {
                SoundMng.click.Play();
            }

            // Pausing shows the banner, and Resume hides it again.
            if (this.name == "StopBtn")
            {
                GameScene.SendMessage("PauseCtr");
                ADGUnitySDK_BN.showADG();
            }

            if (this.name == "Resume")
            {
                GameScene.SendMessage("ResumeCtr");
                ADGUnitySDK_BN.hideADG();
            }

            // ClickFlag is set before GameOverCtr runs, so the pause modal (this button's parent)
            // cannot be tapped again while it closes.
            if (this.name == "GiveUp")
            {
                GmMng.ClickFlag = true;
                GameScene.SendMessage("GameOverCtr");
                gameObject.transform.parent.gameObject.SetActive(false);
                ADGUnitySDK_BN.hideADG();
            }

            // MoveScene receives the target scene name; GmMng instantiates that scene and fades
            // this one out.
            if (this.name == "Top")
            {
                GmMng.ClickFlag = true;
                GameScene.SendMessage("MoveScene", "StartScene");
            }

            if (this.name == "Select")
            {
                GmMng.ClickFlag = true;
                GameScene.SendMessage("MoveScene", "SelectScene");
            }

            // Opens an external app list page in the browser; Android and all other non-iOS
            // platforms share one address.
            if (this.name == "TelleVio")
            {
                if (Application.platform == RuntimePlatform.IPhonePlayer)
                {
                    Application.OpenURL("https://store.example/artist/developer");
                }
                else if (Application.platform == RuntimePlatform.Android)
                {
                    Application.OpenURL("http://apps.example/applist/all.php?Name=LuLoChange");
                }
                else
                {
                    Application.OpenURL("http://apps.example/applist/all.php?Name=LuLoChange");
                }
            }

            // Blocks further taps until GmMng clears ClickFlag after the replayed question.
            if (this.name == "ReplayBtn")
            {
                GmMng.ClickFlag = true;
                GameScene.SendMessage("ReplayCtr");
            }

            // The recovery modal is shown together with the banner. RcvrYes starts the rewarded
            // video, and RcvrNo closes the modal (its parent) and hides the banner.
            if (this.name == "RecoveryBtn")
            {
                GameScene.SendMessage("RecoveryCtr");
                ADGUnitySDK_BN.showADG();
            }

            if (this.name == "RcvrYes")
            {
                GameScene.SendMessage("RecoveryVideoCtr");
            }

            if (this.name == "RcvrNo")
            {
                gameObject.transform.parent.gameObject.SetActive(false);
                ADGUnitySDK_BN.hideADG();
            }

            if (this.name == "CntnYes")
            {
                GameScene.SendMessage("ContinueVideoCtr");
            }

            // Declining to continue closes the modal and ends the game.
            if (this.name == "CntnNo")
            {
                gameObject.transform.parent.gameObject.SetActive(false);
                GameScene.SendMessage("GameOverCtr");
                ADGUnitySDK_BN.hideADG();
            }
        }
    }
}
