/*
 * Contract for components that set up their user interface on request.
 */
using UnityEngine;

public interface IInitializableUI{

    void InitializeUI();

}
