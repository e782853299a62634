/*
 * Stand-in for Windows' user32.dll on this machine, which has no Windows. Each call that the
 * server makes is written as one line on standard error with its arguments decoded, and the
 * pointer position is kept from the moves so that GetCursorPos answers what they made.
 * The screen it pretends to have is 1280x1024, or what USER32_SCREEN says (as WIDTHxHEIGHT).
 */
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <pthread.h>

#define INPUT_MOUSE 0
#define INPUT_KEYBOARD 1
#define MOUSEEVENTF_MOVE 0x0001
#define MOUSEEVENTF_ABSOLUTE 0x8000
#define KEYEVENTF_KEYUP 0x0002
#define KEYEVENTF_UNICODE 0x0004
#define WM_SYSCOMMAND 0x0112
#define WM_APPCOMMAND 0x0319
#define SC_MONITORPOWER 0xF170

typedef struct { int32_t dx, dy; uint32_t mouseData, dwFlags, time; uintptr_t dwExtraInfo; } MOUSEINPUT;
typedef struct { uint16_t wVk, wScan; uint32_t dwFlags, time; uintptr_t dwExtraInfo; } KEYBDINPUT;
typedef struct { uint32_t type; union { MOUSEINPUT mi; KEYBDINPUT ki; } u; } INPUT;
typedef struct { int32_t x, y; } POINT;

static pthread_mutex_t lock = PTHREAD_MUTEX_INITIALIZER;
static int pointer_x = 640, pointer_y = 512;
static void *foreground = (void *)0x1001;

static void screen(int *width, int *height)
{
    *width = 1280;
    *height = 1024;
    const char *size = getenv("USER32_SCREEN");
    if (size != NULL)
        sscanf(size, "%dx%d", width, height);
}

static void clamp(void)
{
    int width, height;
    screen(&width, &height);
    pointer_x = pointer_x < 0 ? 0 : (pointer_x >= width ? width - 1 : pointer_x);
    pointer_y = pointer_y < 0 ? 0 : (pointer_y >= height ? height - 1 : pointer_y);
}

static void describe_mouse_flags(uint32_t flags, char *out, size_t size)
{
    static const char *names[] = { "MOVE", "LEFTDOWN", "LEFTUP", "RIGHTDOWN", "RIGHTUP", "MIDDLEDOWN", "MIDDLEUP" };
    size_t used = 0;
    out[0] = '\0';
    for (int bit = 0; bit < 7; bit++)
        if (flags & (1u << bit))
            used += snprintf(out + used, size - used, "%s%s", used ? "|" : "", names[bit]);
    if (flags & 0x4000)
        used += snprintf(out + used, size - used, "%sVIRTUALDESK", used ? "|" : "");
    if (flags & MOUSEEVENTF_ABSOLUTE)
        snprintf(out + used, size - used, "%sABSOLUTE", used ? "|" : "");
}

uint32_t SendInput(uint32_t count, INPUT *inputs, int size)
{
    pthread_mutex_lock(&lock);
    for (uint32_t i = 0; i < count; i++) {
        INPUT *input = (INPUT *)((char *)inputs + (size_t)i * size);
        if (input->type == INPUT_MOUSE) {
            MOUSEINPUT *mi = &input->u.mi;
            char flags[128];
            describe_mouse_flags(mi->dwFlags, flags, sizeof flags);
            if (mi->dwFlags & MOUSEEVENTF_MOVE) {
                if (mi->dwFlags & MOUSEEVENTF_ABSOLUTE) {
                    int width, height;
                    screen(&width, &height);
                    pointer_x = (int)((int64_t)mi->dx * width / 65536);
                    pointer_y = (int)((int64_t)mi->dy * height / 65536);
                } else {
                    pointer_x += mi->dx;
                    pointer_y += mi->dy;
                }
                clamp();
            }
            fprintf(stderr, "user32: SendInput mouse dx=%d dy=%d flags=%s pointer=%d,%d\n", mi->dx, mi->dy, flags, pointer_x, pointer_y);
        } else if (input->type == INPUT_KEYBOARD) {
            KEYBDINPUT *ki = &input->u.ki;
            const char *direction = (ki->dwFlags & KEYEVENTF_KEYUP) ? "up" : "down";
            if (ki->dwFlags & KEYEVENTF_UNICODE)
                fprintf(stderr, "user32: SendInput key unicode=0x%04X %s\n", ki->wScan, direction);
            else
                fprintf(stderr, "user32: SendInput key vk=0x%02X %s\n", ki->wVk, direction);
        }
    }
    pthread_mutex_unlock(&lock);
    fflush(stderr);
    return count;
}

int GetCursorPos(POINT *point)
{
    pthread_mutex_lock(&lock);
    point->x = pointer_x;
    point->y = pointer_y;
    pthread_mutex_unlock(&lock);
    fprintf(stderr, "user32: GetCursorPos %d,%d\n", point->x, point->y);
    fflush(stderr);
    return 1;
}

intptr_t SendMessageW(void *window, uint32_t message, uintptr_t wParam, intptr_t lParam)
{
    if (message == WM_APPCOMMAND)
        fprintf(stderr, "user32: SendMessage %p WM_APPCOMMAND command=%ld\n", window, (long)((lParam >> 16) & 0x0FFF));
    else if (message == WM_SYSCOMMAND && (wParam & 0xFFF0) == SC_MONITORPOWER)
        fprintf(stderr, "user32: SendMessage %p SC_MONITORPOWER %ld\n", window, (long)lParam);
    else
        fprintf(stderr, "user32: SendMessage %p message=0x%X wParam=%lu lParam=%ld\n", window, message, (unsigned long)wParam, (long)lParam);
    fflush(stderr);
    return 0;
}

static void write_utf16(const uint16_t *text)
{
    if (text == NULL) {
        fputs("(null)", stderr);
        return;
    }
    for (; *text; text++)
        fputc(*text < 0x80 ? (char)*text : '?', stderr);
}

void *FindWindowW(const uint16_t *className, const uint16_t *windowName)
{
    fputs("user32: FindWindow class=", stderr);
    write_utf16(className);
    fputs(" title=", stderr);
    write_utf16(windowName);
    fputs(" -> 0x1001\n", stderr);
    fflush(stderr);
    return (void *)0x1001;
}

int ShowWindow(void *window, int command)
{
    fprintf(stderr, "user32: ShowWindow %p %d\n", window, command);
    fflush(stderr);
    return 1;
}

int SetForegroundWindow(void *window)
{
    foreground = window;
    fprintf(stderr, "user32: SetForegroundWindow %p\n", window);
    fflush(stderr);
    return window != NULL;
}

void *GetForegroundWindow(void)
{
    fprintf(stderr, "user32: GetForegroundWindow -> %p\n", foreground);
    fflush(stderr);
    return foreground;
}
