/*
 * A persistent singleton that forwards banner and exit requests to its assigned components. When
 * the exit dialog declines to show, Exit falls back to message 21.
 */
using UnityEngine;

public class BannerAdController : MonoBehaviour 
{
    public static BannerAdController INSTANCE;

    public GameAdShow adShow;

    public FTExitDialogAdLandscape exitDialog;

    void Awake()
    {
        INSTANCE = this;
        DontDestroyOnLoad(this.gameObject);
    }

    public void Show()
    {
        adShow.Show();
    }

    public void Exit()
    {
        if (!exitDialog.Show())
        {
            MessageBox.INSTANCE.Show(21);
        }
    }

    public void HideExit()
    {
        exitDialog.Hide();
    }

    public bool isExitDialogShown
    {
        // Visibility is read from the dialog object's own active flag.
        get { return exitDialog.gameObject.activeSelf; }
    }
    
}
