/*
 * Window contract; the windows here store Open's argument and reopen it from BackClose.
 */
using UnityEngine;

public interface IWindow {

    void Open(IWindow callback_window = null);
    void BackClose();
}
