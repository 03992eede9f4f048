/*
 * Stand-in for the Windows libraries user32, kernel32, uxtheme and gdi32 (see README.md):
 * Mono on Linux has none of them, so every P/Invoke the program makes into them throws
 * DllNotFoundException. This header holds the Windows types the four small files use.
 */
#ifndef WIN32_STANDIN_H
#define WIN32_STANDIN_H

#include <stddef.h>
#include <stdint.h>

typedef int BOOL;
typedef unsigned int UINT;
typedef uint32_t DWORD;
typedef uint32_t COLORREF;
typedef int32_t HRESULT;
typedef void *HWND;
typedef void *HDC;
typedef void *HGDIOBJ;
typedef uint16_t WCHAR;

typedef struct { int32_t x, y; } POINT;
typedef struct { int32_t cx, cy; } SIZE;
typedef struct { uint8_t BlendOp, BlendFlags, SourceConstantAlpha, AlphaFormat; } BLENDFUNCTION;

#define TRUE 1
#define FALSE 0
#define EXPORT __attribute__((visibility("default")))

/* Handles this stand-in makes are small numbers with a tag in the high bits, far from the
   heap addresses Mono uses for its own handles (a GDI+ bitmap from Bitmap.GetHbitmap). */
#define MAKE_HANDLE(tag, index) ((void *)(uintptr_t)(((uintptr_t)(tag) << 20) | ((uintptr_t)(index) + 1)))
#define HANDLE_INDEX(tag, h) ((((uintptr_t)(h)) >> 20) == (uintptr_t)(tag) ? (long)(((uintptr_t)(h)) & 0xFFFFF) - 1 : -1)

#endif
