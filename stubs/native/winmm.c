/*
 * Stand-in for the wave-in part of Windows' winmm.dll on this machine, which has no microphone.
 * It has one device, fills the buffers it is given in real time with a 440 Hz tone at half of
 * full scale in the format asked, and hands each one back with a WIM_DATA callback from a thread
 * of its own. Each call is written as one line on standard error.
 */
#include <math.h>
#include <stdint.h>
#include <stdio.h>
#include <string.h>
#include <pthread.h>
#include <unistd.h>

#define MMSYSERR_NOERROR 0
#define MMSYSERR_BADDEVICEID 2
#define MMSYSERR_INVALHANDLE 5
#define WAVERR_BADFORMAT 32
#define CALLBACK_FUNCTION 0x30000
#define WIM_OPEN 0x3BE
#define WIM_CLOSE 0x3BF
#define WIM_DATA 0x3C0
#define WHDR_DONE 1
#define WHDR_PREPARED 2
#define WHDR_INQUEUE 16
#define MAX_BUFFERS 64
#define HANDLE_VALUE ((void *)0x3A1)

#pragma pack(push, 2)
typedef struct { int16_t format_tag; int16_t channels; int32_t samples_per_sec; int32_t avg_bytes_per_sec;
                 int16_t block_align; int16_t bits_per_sample; int16_t extra_size; } WAVEFORMATEX;
#pragma pack(pop)
typedef struct wavehdr { char *data; uint32_t buffer_length; uint32_t bytes_recorded; uintptr_t user;
                         uint32_t flags; uint32_t loops; struct wavehdr *next; uintptr_t reserved; } WAVEHDR;
typedef struct { uint16_t manufacturer_id; uint16_t product_id; uint32_t driver_version; char product_name[32];
                 uint32_t formats; uint16_t channels; uint16_t reserved; } WAVEINCAPS;
typedef void (*WAVE_CALLBACK)(void *handle, uint32_t message, uintptr_t instance, WAVEHDR *header, uintptr_t reserved);

static pthread_mutex_t lock = PTHREAD_MUTEX_INITIALIZER;
static pthread_cond_t changed = PTHREAD_COND_INITIALIZER;
static int opened, started, thread_running;
static pthread_t thread;
static WAVEFORMATEX format;
static WAVE_CALLBACK callback;
static uintptr_t instance;
static WAVEHDR *queue[MAX_BUFFERS];
static int queued;
static uint64_t sample_index;

static void say(const char *text)
{
    fprintf(stderr, "winmm: %s\n", text);
    fflush(stderr);
}

static void fill(WAVEHDR *header)
{
    int bytes_per_sample = format.bits_per_sample / 8;
    uint32_t frames = header->buffer_length / (uint32_t)format.block_align;
    for (uint32_t frame = 0; frame < frames; frame++, sample_index++) {
        double value = 0.5 * sin(2.0 * M_PI * 440.0 * (double)sample_index / format.samples_per_sec);
        for (int channel = 0; channel < format.channels; channel++) {
            char *sample = header->data + frame * format.block_align + channel * bytes_per_sample;
            if (bytes_per_sample == 2) {
                int16_t pcm = (int16_t)lrint(value * 32767.0);
                memcpy(sample, &pcm, 2);
            } else {
                *(uint8_t *)sample = (uint8_t)lrint(128.0 + value * 127.0);
            }
        }
    }
    header->bytes_recorded = frames * (uint32_t)format.block_align;
}

/* Records into the queued buffers one after the other, at the pace of the format's byte rate. */
static void *record(void *unused)
{
    pthread_mutex_lock(&lock);
    while (started) {
        if (queued == 0) {
            pthread_cond_wait(&changed, &lock);
            continue;
        }
        WAVEHDR *header = queue[0];
        memmove(queue, queue + 1, sizeof queue[0] * (size_t)--queued);
        pthread_mutex_unlock(&lock);

        usleep((useconds_t)((uint64_t)header->buffer_length * 1000000 / (uint64_t)format.avg_bytes_per_sec));
        fill(header);
        header->flags = (header->flags & ~(uint32_t)WHDR_INQUEUE) | WHDR_DONE;
        callback(HANDLE_VALUE, WIM_DATA, instance, header, 0);

        pthread_mutex_lock(&lock);
    }
    pthread_mutex_unlock(&lock);
    return NULL;
}

uint32_t waveInGetNumDevs(void)
{
    return 1;
}

uint32_t waveInGetDevCaps(uintptr_t device, WAVEINCAPS *caps, uint32_t size)
{
    if (device != 0 && device != (uintptr_t)-1)
        return MMSYSERR_BADDEVICEID;
    memset(caps, 0, size < sizeof *caps ? size : sizeof *caps);
    caps->channels = 1;
    caps->formats = 0xFFFFF;
    strncpy(caps->product_name, "Stand-in Microphone", sizeof caps->product_name - 1);
    return MMSYSERR_NOERROR;
}

uint32_t waveInOpen(void **handle, uintptr_t device, WAVEFORMATEX *wanted, WAVE_CALLBACK function, uintptr_t context, uint32_t flags)
{
    if (device != 0 && device != (uintptr_t)-1)
        return MMSYSERR_BADDEVICEID;
    if (wanted->format_tag != 1 || (wanted->bits_per_sample != 8 && wanted->bits_per_sample != 16) || wanted->channels < 1)
        return WAVERR_BADFORMAT;
    pthread_mutex_lock(&lock);
    format = *wanted;
    callback = (flags & 0x70000) == CALLBACK_FUNCTION ? function : NULL;
    instance = context;
    opened = 1;
    queued = 0;
    sample_index = 0;
    pthread_mutex_unlock(&lock);
    *handle = HANDLE_VALUE;
    fprintf(stderr, "winmm: waveInOpen rate=%d bits=%d channels=%d\n", format.samples_per_sec, format.bits_per_sample, format.channels);
    fflush(stderr);
    if (callback != NULL)
        callback(HANDLE_VALUE, WIM_OPEN, instance, NULL, 0);
    return MMSYSERR_NOERROR;
}

uint32_t waveInPrepareHeader(void *handle, WAVEHDR *header, uint32_t size)
{
    if (handle != HANDLE_VALUE || !opened)
        return MMSYSERR_INVALHANDLE;
    header->flags |= WHDR_PREPARED;
    return MMSYSERR_NOERROR;
}

uint32_t waveInUnprepareHeader(void *handle, WAVEHDR *header, uint32_t size)
{
    if (handle != HANDLE_VALUE || !opened)
        return MMSYSERR_INVALHANDLE;
    header->flags &= ~(uint32_t)WHDR_PREPARED;
    return MMSYSERR_NOERROR;
}

uint32_t waveInAddBuffer(void *handle, WAVEHDR *header, uint32_t size)
{
    if (handle != HANDLE_VALUE || !opened)
        return MMSYSERR_INVALHANDLE;
    pthread_mutex_lock(&lock);
    if (queued < MAX_BUFFERS) {
        header->flags = (header->flags & ~(uint32_t)WHDR_DONE) | WHDR_INQUEUE;
        queue[queued++] = header;
        pthread_cond_signal(&changed);
    }
    pthread_mutex_unlock(&lock);
    return MMSYSERR_NOERROR;
}

uint32_t waveInStart(void *handle)
{
    if (handle != HANDLE_VALUE || !opened || callback == NULL)
        return MMSYSERR_INVALHANDLE;
    pthread_mutex_lock(&lock);
    if (!started) {
        started = 1;
        thread_running = 1;
        pthread_create(&thread, NULL, record, NULL);
    }
    pthread_mutex_unlock(&lock);
    say("waveInStart");
    return MMSYSERR_NOERROR;
}

/* Stops recording; called from the recording thread's own callback, it does not wait for it. */
uint32_t waveInStop(void *handle)
{
    if (handle != HANDLE_VALUE || !opened)
        return MMSYSERR_INVALHANDLE;
    pthread_mutex_lock(&lock);
    started = 0;
    pthread_cond_signal(&changed);
    int join = thread_running && !pthread_equal(thread, pthread_self());
    int detach = thread_running && !join;
    thread_running = 0;
    pthread_mutex_unlock(&lock);
    if (join)
        pthread_join(thread, NULL);
    else if (detach)
        pthread_detach(thread);
    say("waveInStop");
    return MMSYSERR_NOERROR;
}

uint32_t waveInReset(void *handle)
{
    uint32_t result = waveInStop(handle);
    if (result != MMSYSERR_NOERROR)
        return result;
    pthread_mutex_lock(&lock);
    for (int i = 0; i < queued; i++)
        queue[i]->flags = (queue[i]->flags & ~(uint32_t)WHDR_INQUEUE) | WHDR_DONE;
    queued = 0;
    pthread_mutex_unlock(&lock);
    return MMSYSERR_NOERROR;
}

uint32_t waveInClose(void *handle)
{
    if (handle != HANDLE_VALUE || !opened)
        return MMSYSERR_INVALHANDLE;
    waveInReset(handle);
    pthread_mutex_lock(&lock);
    opened = 0;
    WAVE_CALLBACK function = callback;
    pthread_mutex_unlock(&lock);
    say("waveInClose");
    if (function != NULL)
        function(HANDLE_VALUE, WIM_CLOSE, instance, NULL, 0);
    return MMSYSERR_NOERROR;
}
