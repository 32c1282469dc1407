/*
 * Holds references to the widgets of a numeric password pad: title, account, amount and hint
 * texts, ten digit keys, a delete key, cancel controls and a mask. It has fields only, and nothing
 * here fills them.
 */
using LightCore;
using UnityEngine;
using UnityEngine.UI;

public class PassWordView
{
    public Text _pwdTitle;
    public Text _pwdAccount;
    public Text _pwdPayAmount;
    public Text _pwdHint;
    public ButtonEx BtnCancel;
    public Text _txtCancel;
    public ButtonEx _btnCancel;
    /// <summary>
    /// There is one field per digit key, from 0 through 9, and no array or list.
    /// </summary>
    public ButtonEx _btnKey0;
    public ButtonEx _btnKey1;
    public ButtonEx _btnKey2;
    public ButtonEx _btnKey3;
    public ButtonEx _btnKey4;
    public ButtonEx _btnKey5;
    public ButtonEx _btnKey6;
    public ButtonEx _btnKey7;
    public ButtonEx _btnKey8;
    public ButtonEx _btnKey9;
    public ButtonEx _btnKeyDel;
    public Image ImgKeyDel;
    public ButtonEx pwdMask;
    public GameObject pwdMaskObj;
}
