/*
 * Runs the startup sequence of the entry scene. On a launch where FirstPlayedVersion holds 99999,
 * Awake picks the saved language from the device language. Start fades a splash widget in and out,
 * then, after a short chain of delayed callbacks, either shows the privacy dialog or goes straight
 * on to load the menu. The menu loads only once PrivacyPolicyAccepted is true, and accepting the
 * dialog stores that flag so the dialog is skipped once the flag is set. Update routes the Escape
 * key to whichever of the message box or the privacy dialog is open, checking the message box
 * first.
 */
using UnityEngine;
using Debug = UnityEngine.Debug;
using sbkadmin;

public class Entrence : MonoBehaviour
{
    public UILoadingScene LoadingScene;
    public UIWidget DRAVATROGames;
    public GameObject Chartboost;
    public PrivacyDialog mPrivacyDialog;
    public string PrivacyPolicyLink;

    private FadeAnimatedEnable mDRAVATROGamesAE;

    private static readonly int NOTIFICATION_ID = 12345;

    // Use this for initialization
    void Awake()
    {
        // The fade helper is built and hidden at once in Awake, so the splash widget is invisible
        // before Start fades it in.
        mDRAVATROGamesAE = new FadeAnimatedEnable(DRAVATROGames, 0f);
        mDRAVATROGamesAE.Hide(0f, 0f, null);

        if (Config.Game.IsIphoneX)
        {
            // ekranı çevir çakal
            Screen.orientation = ScreenOrientation.LandscapeLeft;
        }

        // Language is derived from the device only when FirstPlayedVersion holds 99999; any other
        // value leaves the stored Language untouched. Unlisted system languages fall through to
        // English, so Italian, for example, gives ELanguage.English.
        if (DRAVATROSingletone<PlayerData>.Instance.FirstPlayedVersion == 99999)
        {
            if (Application.systemLanguage == SystemLanguage.Turkish)
            {
                DRAVATROSingletone<PlayerData>.Instance.Language = (int)ELanguage.Turkey;
            }
            else if (Application.systemLanguage == SystemLanguage.German)
            {
                DRAVATROSingletone<PlayerData>.Instance.Language = (int)ELanguage.Germany;
            }
            else if (Application.systemLanguage == SystemLanguage.French)
            {
                DRAVATROSingletone<PlayerData>.Instance.Language = (int)ELanguage.France;
            }
            else if (Application.systemLanguage == SystemLanguage.Spanish)
            {
                DRAVATROSingletone<PlayerData>.Instance.Language = (int)ELanguage.Spain;
            }
            else if (Application.systemLanguage == SystemLanguage.Portuguese)
            {
                DRAVATROSingletone<PlayerData>.Instance.Language = (int)ELanguage.Portugal;
            }
            else if (Application.systemLanguage == SystemLanguage.Russian)
            {
                DRAVATROSingletone<PlayerData>.Instance.Language = (int)ELanguage.Russia;
            }
            else
            {
                DRAVATROSingletone<PlayerData>.Instance.Language = (int)ELanguage.English;
            }
        }
    }

    void Start()
    {
        mDRAVATROGamesAE.Show(0.2f, 0.25f, null);
        
        // Each step starts from the previous step's callback: the splash hide begins when this 2.2
        // delay fires, and the privacy check waits for the hide to finish plus a further 0.1
        // delay.
        new DelayedInvoke(this, 2.2f, () =>
        {
            mDRAVATROGamesAE.Hide(0.2f, 0f, () =>
            {
                new DelayedInvoke(this, 0.1f, () =>
                {
                    if (!DRAVATROSingletone<PlayerData>.Instance.PrivacyPolicyAccepted)
                    {
                        // The first callback is the accept path: it stores acceptance, then
                        // activates the referenced GameObject before loading the menu. The second
                        // callback shows a two-button prompt whose action opens PrivacyPolicyLink,
                        // and it does not load the menu.
                        mPrivacyDialog.FadeInUI(0.2f, 0f, null, () =>
                        {
                            DRAVATROSingletone<PlayerData>.Instance.PrivacyPolicyAccepted = true;
                            Chartboost.SetActive(true);

                            DRAVATROSingleManager<GameLoader>.Instance.LoadMenu(LoadingScene.LoadingAction);
                        }, () =>
                        {
                            DRAVATROSingleManager<UIMessageBox>.Instance.ShowWithTwoButton(string.Empty,
                                DRAVATROSingleManager<LocalizedStringBuilder>.Instance.LeaveToReadPrivacy() +
                                "\n\n" +
                                DRAVATROSingleManager<LocalizedStringBuilder>.Instance.DoYouWantToContinue(),
                                DRAVATROSingleManager<LocalizedStringBuilder>.Instance.Yes(),
                                DRAVATROSingleManager<LocalizedStringBuilder>.Instance.No(),
                                () =>
                                {
                                    Application.OpenURL(PrivacyPolicyLink);
                                });
                        });
                    }
                    else
                    {
                        Chartboost.SetActive(true);

                        DRAVATROSingleManager<GameLoader>.Instance.LoadMenu(LoadingScene.LoadingAction);
                    }
                });
            });
        });
    }

    void Update()
    {
        // The message box is checked first because it is opened from within the privacy dialog
        // flow; one Escape press closes only one of the two.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (DRAVATROSingleManager<UIMessageBox>.Instance.IsOpen())
            {
                DRAVATROSingleManager<UIMessageBox>.Instance.OnCloseButtonClicked();
            }
            else if (mPrivacyDialog.IsOpen())
            {
                mPrivacyDialog.OnQuitButtonClicked();
            }
        }
    }
}
