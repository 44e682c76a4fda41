/*
 * Holds one drop-down choice: a caption, an optional sprite and a disabled flag, editable in the
 * Inspector through serialized fields or built in code through constructors. Changes made through
 * the properties raise OnUpdate so whatever displays the item can refresh, while OnSelect carries
 * the action to run when the choice is picked.
 */
using System;
using UnityEngine;

[Serializable]
public class ComboBoxItem {

    // 選択肢ラベル
    [SerializeField]
    private string _caption;

    // 選択肢アイコン
    [SerializeField]
    private Sprite _image;

    // 選択肢非活性フラグ
    [SerializeField]
    private bool _isDisabled;

    public Action OnSelect;
    /// <summary>
    /// Internal, so only code in the same assembly can subscribe; it fires after every property
    /// set, even when the new value equals the old one.
    /// </summary>
    internal Action OnUpdate;

    /// <summary>
    /// Fields a constructor does not take keep their defaults: caption null, image null, disabled
    /// false and no select action.
    /// </summary>
    public ComboBoxItem(string caption) {
        _caption = caption;
    }
    public ComboBoxItem(Sprite image) {
        _image = image;
    }
    public ComboBoxItem(string caption, bool disabled) {
        _caption = caption;
        _isDisabled = disabled;
    }
    public ComboBoxItem(Sprite image, bool disabled) {
        _image = image;
        _isDisabled = disabled;
    }
    public ComboBoxItem(string caption, Sprite image, bool disabled) {
        _caption = caption;
        _image = image;
        _isDisabled = disabled;
    }
    public ComboBoxItem(string caption, Sprite image, bool disabled, Action onSelect) {
        _caption = caption;
        _image = image;
        _isDisabled = disabled;
        OnSelect = onSelect;
    }
    public ComboBoxItem(string caption, Sprite image, Action onSelect) {
        _caption = caption;
        _image = image;
        OnSelect = onSelect;
    }
    public ComboBoxItem(string caption, Action onSelect) {
        _caption = caption;
        OnSelect = onSelect;
    }
    public ComboBoxItem(Sprite image, Action onSelect) {
        _image = image;
        OnSelect = onSelect;
    }

    public string Caption {
        get { return _caption; }
        set {
            _caption = value;
            if (OnUpdate != null) { OnUpdate(); }
        }
    }

    public Sprite Image {
        get { return _image; }
        set {
            _image = value;
            if (OnUpdate != null) { OnUpdate(); }
        }
    }

    public bool IsDisabled {
        get { return _isDisabled; }
        set {
            _isDisabled = value;
            if (OnUpdate != null) { OnUpdate(); }
        }
    }
}
