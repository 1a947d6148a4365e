/*
 * Shows the Wii U error viewer for either a numeric error code or a text message, then logs which
 * result the viewer returns. Both overloads first enable the HOME menu and use the MII screen
 * type. The code path uses error type TYPE_A and the text path uses TYPE_C.
 */
using UnityEngine;
using UnityEngine.WiiU;

public static class ErrorDialog
{
    public static void Show(uint errorCode)
    {
        // A code of zero shows nothing and leaves the HOME menu setting as it was.
        if(errorCode == 0)
        {
            return;
        }

        Core.homeMenuEnabled = true; // allow user to press HOME while error viewer is open

        ErrorViewerArg arg = new ErrorViewerArg();
        arg.screenType = ErrorViewerArg.ScreenType.MII;
        arg.errorType = ErrorViewerArg.ErrorType.TYPE_A;
        arg.errorCode = (int)errorCode;

        ErrorViewer.InvokeResult result = ErrorViewer.Invoke(arg);
        // Results outside the four listed cases fall through the switch without a log line.
        switch(result)
        {
            case ErrorViewer.InvokeResult.NONE:
                Debug.Log("WiiU.ErrorViewer.InvokeResult.NONE");
                break;
            case ErrorViewer.InvokeResult.Button:
                Debug.Log("WiiU.ErrorViewer.InvokeResult.Button");
                break;
            case ErrorViewer.InvokeResult.LeftButton:
                Debug.Log("WiiU.ErrorViewer.InvokeResult.LeftButton");
                break;
            case ErrorViewer.InvokeResult.RightButton:
                Debug.Log("WiiU.ErrorViewer.InvokeResult.RightButton");
                break;
        }
    }

    /// <summary>
    /// Unlike the code overload, this one has no early return, so any message is handed to the
    /// viewer.
    /// </summary>
    public static void Show(string message)
    {
        Core.homeMenuEnabled = true; // allow user to press HOME while error viewer is open

        ErrorViewerArg arg = new ErrorViewerArg();
        arg.screenType = ErrorViewerArg.ScreenType.MII;
        arg.errorType = ErrorViewerArg.ErrorType.TYPE_C;
        arg.mainText = message;

        ErrorViewer.InvokeResult result = ErrorViewer.Invoke(arg);
        switch(result)
        {
            case ErrorViewer.InvokeResult.NONE:
                Debug.Log("WiiU.ErrorViewer.InvokeResult.NONE");
                break;
            case ErrorViewer.InvokeResult.Button:
                Debug.Log("WiiU.ErrorViewer.InvokeResult.Button");
                break;
            case ErrorViewer.InvokeResult.LeftButton:
                Debug.Log("WiiU.ErrorViewer.InvokeResult.LeftButton");
                break;
            case ErrorViewer.InvokeResult.RightButton:
                Debug.Log("WiiU.ErrorViewer.InvokeResult.RightButton");
                break;
        }
    }

}
