/*
 * Stand-in for uxtheme's SetWindowTheme, which GMusicBox.ListView calls on its first paint.
 * Mono on Linux has no uxtheme and draws its controls itself, so the theme is accepted
 * (S_OK) and changes nothing. The names come as UTF-16 (CharSet.Unicode).
 */
#include "win32.h"

EXPORT HRESULT SetWindowTheme(HWND hwnd, const WCHAR *subAppName, const WCHAR *subIdList)
{
    return 0;
}
