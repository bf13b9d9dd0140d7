/*
 * Shows the shared banner ad while this object is enabled and hides it when disabled.
 */
using UnityEngine;

public class AdmobOnEnable : MonoBehaviour
{
    void OnEnable()
    {
        Admob.instance.bannerView.Show();
    }
    void OnDisable()
    {
        Admob.instance.bannerView.Hide();
    }
}
