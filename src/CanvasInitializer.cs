/*
 * On Awake, calls InitializeUI on every IInitializableUI on this object or below it, inactive ones
 * included.
 */
using System.Collections.Generic;
using UnityEngine;

public class CanvasInitializer : MonoBehaviour
{
    private void Awake()
    {
        var components = new List<IInitializableUI>();
        GetComponentsInChildren(true, components);
        foreach (var component in components) component.InitializeUI();
    }
}
