/// <summary>
/// Holds the cashier's shared string constants. The ACTION_ values are the actionUri strings handed
/// to StoneBridge, and code always uses the value rather than the name, so ACTION_REPORT_PAY_RESULT
/// carries ACTION_REPORT_RESULT and Privacy carries Private. The next group names pages and
/// dialogs. Result codes are strings, with 0 for success and -1 for a general error, the same
/// values as SUCCESS and ERROR in InnerUnityEntiny. The last group pairs each payment method's logo
/// path with its pay-type code, both stored as strings like the payType fields, and adds the ¥ sign
/// for amounts.
/// </summary>
public class Constant
{
    public const string ACTION_ROOT = "ACTION_CHECK_DEVICE_ROOT";
    public const string ACTION_STORE = "ACTION_STORE";
    public const string ACTION_GRS = "ACTION_GRS";
    public const string ACTION_QUERY_WALLET = "ACTION_QUERY_WALLET";
    public const string ACTION_QUERY_VR_SUBSCRIBE = "ACTION_QUERY_VR_SUBSCRIBE";
    public const string ACTION_PAY_RESULT_QUERY = "ACTION_PAY_RESULT_QUERY";
    public const string ACTION_PAY_INTERFACE = "ACTION_PAY_INTERFACE";
    public const string ACTION_DEVELOP_SIGN = "ACTION_DEVELOP_SIGN";
    public const string ACTION_RESOURCE_LOADER = "ACTION_RESOURCE_LOADER";

    public const string ACTION_LOGIN_ACCOUNT = "ACTION_LOGIN_ACCOUNT";
    public const string ACTION_REQUEST_PERMISSION = "ACTION_REQUEST_PERMISSION";
    public const string ACTION_MATCH_SERVICE_LAND = "ACTION_MATCH_SERVICE_LAND";
    public const string ACTION_QUERY_CONFIG_DICT = "ACTION_QUERY_CONFIG_DICT";
    public const string ACTION_GET_CASHIER_COUNTER_DATA = "ACTION_GET_CASHIER_COUNTER_DATA";
    public const string ACTION_REPORT_PAY_RESULT = "ACTION_REPORT_RESULT";
    /// <summary>
    /// 给android传退出码，结束支付页面
    /// </summary>
    public const string ACTION_EXIT_PAY = "ACTION_EXIT_PAY";

    public const string ACTION_REPORT_BI = "ACTION_REPORT_BI";
    public const string Root = "Root";
    public const string Protocol = "Protocol";
    public const string Privacy = "Private";
    public const string PaySuccess = "PaySuccess";
    public const string PayFailed = "PayFailed";
    public const string NoNetwork = "NoNetwork";
    public const string Loading = "Loading";
    public const string Prompt = "MessageDialog";
    public const string Password = "Password";
    public const string Paying = "Paying";
    public const string Toast = "Toast";

    public const string CodePaySuccess = "0";
    public const string CodeCancelPay = "30000";
    public const string CodeNetError = "30005";
    public const string CodeCountryError = "30011";
    public const string CodeParamError = "30001";
    public const string CodeCommonError = "-1";

    public const string LogoAlipayPath = "airpay";
    public const string LogoWeichatPath = "wechat";
    public const string LogoHCoinPath = "huabi";
    public const string LogoDebitCardPath = "logo";
    public const string Pay_type_alipay = "5";
    public const string Pay_type_weichat = "17";
    public const string Pay_type_hcoin = "1";
    public const string Pay_type_creditcard = "4"; 
    public const string Pay_type_debitcard = "16";
    public const string Logo_cny = "¥";
}
