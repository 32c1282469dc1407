/*
 * Asks the platform for storage-write permission and, if it is granted, starts the root check. The
 * request and the reply both use a '#'-separated list, one entry per permission, and a reply entry
 * of "-1" marks a refusal. Any refusal, or an error reply, quits the cashier with code "30000".
 */
using System.Text;
using UnityEngine;
using VRPayScripts.Common;

namespace VRPayScripts.Pay
{
    public class RequestPermission
    {
        private const string Tag = "RequestPermission";
        private static RequestPermission _instance = new RequestPermission();
        private const string WRITE_EXTERNAL_STORAGE = "android.permission.WRITE_EXTERNAL_STORAGE";
        private const string CAMERA = "android.permission.CAMERA";
		private const string READ_PHONE_STATE = "android.permission.READ_PHONE_STATE";
		
		public static RequestPermission GetInstance()
        {
            return _instance;
        }

        public void StartRequestPermission()
        {
			Log.Info (Tag,"StartQueryWalletInfo");
	        // Each name is followed by '#', so the sent string ends in a separator:
	        // "android.permission.WRITE_EXTERNAL_STORAGE#".
	        StringBuilder builder = new StringBuilder();
			
			builder.Append(WRITE_EXTERNAL_STORAGE).Append("#");
			StoneBridge.Instance.StartCommandCommon("OnRequestPermissionResult", "ACTION_REQUEST_PERMISSION",builder.ToString());
        }
		
		public void OnRequestPermissionResult(string message)
        {
	        try
	        {
		        var unity = JsonUtility.FromJson<InnerUnityEntiny>(message);
				if (InnerUnityEntiny.SUCCESS.Equals(unity.responseCode))
				{
				    Log.Info (Tag,"RequestPermission responseCode SUCCESS");
				    // Example: a reply of "0#-1" splits into "0" and "-1", and the "-1" clears
				    // granted and stops the scan. A null message throws here and is caught and logged
				    // below.
				    var permissions = unity.message.Split('#');
                    bool granted = true;
                    foreach (var p in permissions) {
                        if(InnerUnityEntiny.ERROR.Equals(p)) {
                            granted = false;
                            break;
                        }
                    }
                    
					if(granted)
					{
						//继续检查底层病毒
						RootChecker.GetInstance().StartRootCheck();
					}
					else
					{
						Log.Info (Tag,"Permission refuse and exit pay");
						//退出收银台
						StoneBridge.Instance.Quit(Constant.CodeCancelPay);
					}

					
					
				}
				else
				{
				    Log.Info (Tag,"RequestPermission responseCode ERROR");
				    StoneBridge.Instance.Quit(Constant.CodeCancelPay);
				}	        	
	        }
	        catch (System.Exception e)
	        {
				Log.Info (Tag,"JSONException " + e);
	        }
        }
		
    }
}
