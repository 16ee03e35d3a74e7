/*
 * Turns four optional image effects on or off every frame, depending on the current quality level,
 * so quality changes made at runtime take effect on the next frame.
 */
using UnityEngine;

public class EffectController : MonoBehaviour {

	public Generate2DReflection generate2dReflection;
	public GlowEffectThreshold glowEffect;
	public MotionBlurEdge motionBlur;
	public ColorCorrectionEffect colorCorrection;
	
	// Update is called once per frame
	void Update () {
		// Below Good, all assigned effects are disabled. Good or higher enables them. Fields left
		// unassigned are skipped by the null checks.
		if(QualitySettings.currentLevel < QualityLevel.Good){
			if(generate2dReflection){
				generate2dReflection.enabled = false;
			}
			if(glowEffect){
				glowEffect.enabled = false;
			}
			if(motionBlur){
				motionBlur.enabled = false;
			}
			if(colorCorrection){
				colorCorrection.enabled = false;
			}
		}else{
			if(generate2dReflection){
				generate2dReflection.enabled = true;
			}
			if(glowEffect){
				glowEffect.enabled = true;
			}
			if(motionBlur){
				motionBlur.enabled = true;
			}
			if(colorCorrection){
				colorCorrection.enabled = true;
			}
		}
	}
}
