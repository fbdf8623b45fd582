/*
 * Confirmation box with optional confirm and cancel callbacks. Enabling it binds the Escape key to
 * cancel. Either button unbinds Escape, runs its callback if one was set, then destroys the box.
 */
using UnityEngine;

public class mbox_Normal : View
{
    public delegate void OnEndDelegate();
    private OnEndDelegate onConfirm;
    private OnEndDelegate onCancel;

    public mbox_Normal() { }

    private void OnEnable()
    {
        ESCWindowCloser.Register(this.gameObject, new ESCWindowCloser.OnEscKeyDown(OnCancel));
    }

    public void SetText(string text)
    { 
        ObjectFinder.Seek(this.gameObject, "lbl_Normal").GetComponent<UILabel>().text = text;
    }

    public void SetOnConfirm(OnEndDelegate onConfirm)
    { 
        this.onConfirm = onConfirm;
    }

    public void SetOnCancel(OnEndDelegate onCancel)
    { 
        this.onCancel = onCancel;
    }

    public void OnConfirm()
    {
        ESCWindowCloser.Remove(new ESCWindowCloser.OnEscKeyDown(OnCancel));

        if (onConfirm != null)
        {
            onConfirm();
        }

        // The callback runs before Destroy, so it can still use the box.
        if (this.gameObject != null)
        { 
            Destroy(this.gameObject);
        }
    }

    public void OnCancel()
    {
        ESCWindowCloser.Remove(new ESCWindowCloser.OnEscKeyDown(OnCancel));

        if (onCancel != null)
        {
            onCancel();
        }

        if (this.gameObject != null)
        {
            Destroy(this.gameObject);
        }
    }
}
