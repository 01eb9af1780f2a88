/*
 * Empty ClipUI subclass used as the base of FlyingLabelEffect.
 */
using UnityEngine;

public class EffectUI : ClipUI {
}
