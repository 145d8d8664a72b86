/*
 * Spins a UI image at 90 degrees per second while active. StartSpinner and StopSpinner show and
 * hide the spinner's canvas and toggle the rotation together.
 */
using UnityEngine;
using UnityEngine.UI;

public class LoadingImagesSpinner : MonoBehaviour
{
    [SerializeField] private GameObject canvas;
    [SerializeField] private RawImage uiSpinner;

    private bool rotate;

    protected void Start()
    {
        // Spinning starts from the first frame even though Start does not touch the canvas.
        rotate = true;
    }

    public void StopSpinner()
    {
        canvas.SetActive(false);
        rotate = false;
    }

    public void StartSpinner()
    {
        canvas.SetActive(true);
        rotate = true;
    }

    protected void Update()
    {
        if (rotate && uiSpinner != null)
            uiSpinner.rectTransform.Rotate(Vector3.forward, 90 * Time.deltaTime);
    }
}
