/*
 * Moves the profile's six effect parameters by fixed amounts and keeps a net count of the moves:
 * every UP and DOWN method goes through Step, which changes one parameter and adds its direction
 * to the shared steps counter. isHealthy reads only that counter and never the effect values, so
 * any UP cancels any DOWN, whichever effects they touch. The profile must already hold each effect
 * that a method touches.
 */
using UnityEngine;
using UnityEngine.Rendering.PostProcessing;

/// <summary>
/// Game Manager component: each UP steps one effect of the volume toward a healthy picture, each DOWN
/// one step away from it.
/// </summary>
public class PostProcessingScript : MonoBehaviour
{
    public PostProcessVolume volume;
    public float chromaticAberrationStep;
    public float saturationStep;
    public float contrastStep;
    public float grainStep;
    public float lensDistortionStep;
    public float vignetteStep;

    private int steps;

    /// <summary>
    /// With no calls, steps stays at 0 and this is false.
    /// </summary>
    public bool isHealthy()
    {
        // Healthy when more steps went up than down.
        return steps > 0;
    }

    public void ChromaticAbberationUP()
    {
        // The step is negated, so UP lowers intensity: with step 0.1, UP takes 0.5 to 0.4 and DOWN
        // takes it to 0.6.
        Step(volume.profile.GetSetting<ChromaticAberration>().intensity, -chromaticAberrationStep, 1);
    }

    public void ChromaticAbberationDOWN()
    {
        Step(volume.profile.GetSetting<ChromaticAberration>().intensity, -chromaticAberrationStep, -1);
    }

    public void ColorGradingSaturationUP()
    {
        // Not negated: UP raises saturation, from 0 to 10 with step 10.
        Step(volume.profile.GetSetting<ColorGrading>().saturation, saturationStep, 1);
    }

    public void ColorGradingSaturationDOWN()
    {
        Step(volume.profile.GetSetting<ColorGrading>().saturation, saturationStep, -1);
    }

    public void ColorGradingContrastUP()
    {
        Step(volume.profile.GetSetting<ColorGrading>().contrast, contrastStep, 1);
    }

    public void ColorGradingContrastDOWN()
    {
        Step(volume.profile.GetSetting<ColorGrading>().contrast, contrastStep, -1);
    }

    public void GrainUP()
    {
        Step(volume.profile.GetSetting<Grain>().intensity, -grainStep, 1);
    }

    public void GrainDOWN()
    {
        Step(volume.profile.GetSetting<Grain>().intensity, -grainStep, -1);
    }

    public void LensDistortionUP()
    {
        Step(volume.profile.GetSetting<LensDistortion>().intensity, -lensDistortionStep, 1);
    }

    public void LensDistortionDOWN()
    {
        Step(volume.profile.GetSetting<LensDistortion>().intensity, -lensDistortionStep, -1);
    }

    public void VignetteUP()
    {
        Step(volume.profile.GetSetting<Vignette>().intensity, -vignetteStep, 1);
    }

    public void VignetteDOWN()
    {
        Step(volume.profile.GetSetting<Vignette>().intensity, -vignetteStep, -1);
    }

    // healthyStep is the change toward a healthy picture; direction 1 goes that way, -1 back.
    void Step(FloatParameter parameter, float healthyStep, int direction)
    {
        // No clamping: four LensDistortion UP calls from 20 with step 5 reach 0, and a fifth gives
        // -5.
        parameter.value += healthyStep * direction;
        steps += direction;
    }
}
