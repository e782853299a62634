/*
 * Stand-in for Windows' wlanapi.dll (the WLAN service's hosted network) on this machine, which
 * has no WiFi card. It keeps the hosted network's state (idle or active) and, like the service,
 * reports a start or stop to the registered callback from a thread of its own. Each call is
 * written as one line on standard error.
 */
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <pthread.h>

#define ERROR_SUCCESS 0
#define ERROR_INVALID_HANDLE 6
#define ERROR_INVALID_PARAMETER 87
#define WLAN_NOTIFICATION_SOURCE_HNWK 0x80
#define WLAN_HOSTED_NETWORK_STATE_CHANGE_CODE 0x1000
#define STATE_IDLE 1
#define STATE_ACTIVE 2
#define REASON_SUCCESS 0
#define REASON_USER_ACTION 17
#define HANDLE_VALUE ((void *)0x5A1)

typedef struct { uint32_t source; uint32_t code; uint8_t interface_guid[16]; uint32_t data_size; void *data; } WLAN_NOTIFICATION_DATA;
typedef void (*WLAN_NOTIFICATION_CALLBACK)(WLAN_NOTIFICATION_DATA *data, void *context);
typedef struct { int32_t old_state, new_state, reason; } STATE_CHANGE;
typedef struct { uint8_t mac[6]; int32_t auth_state; } PEER_STATE;
typedef struct {
    STATE_CHANGE state;
    uint8_t ip_device_id[16];
    uint8_t bssid[6];
    int32_t phy_type;
    uint32_t channel_frequency;
    uint32_t number_of_peers;
    PEER_STATE peers[1];
} HOSTED_NETWORK_STATUS;
typedef struct { uint32_t length; char ssid[32]; uint32_t max_peers; } CONNECTION_SETTINGS;

static pthread_mutex_t lock = PTHREAD_MUTEX_INITIALIZER;
static int opened;
static int state = STATE_IDLE;
static WLAN_NOTIFICATION_CALLBACK callback;
static void *callback_context;

static void say(const char *text)
{
    fprintf(stderr, "wlanapi: %s\n", text);
    fflush(stderr);
}

static void *notify(void *argument)
{
    STATE_CHANGE *change = argument;
    WLAN_NOTIFICATION_DATA data;
    memset(&data, 0, sizeof data);
    data.source = WLAN_NOTIFICATION_SOURCE_HNWK;
    data.code = WLAN_HOSTED_NETWORK_STATE_CHANGE_CODE;
    data.data_size = sizeof *change;
    data.data = change;

    pthread_mutex_lock(&lock);
    WLAN_NOTIFICATION_CALLBACK target = opened ? callback : NULL;
    void *context = callback_context;
    pthread_mutex_unlock(&lock);
    if (target != NULL)
        target(&data, context);
    free(change);
    return NULL;
}

/* Moves to the new state and reports the change, if it is one, from another thread. */
static void change_state(int new_state, int reason)
{
    pthread_mutex_lock(&lock);
    int old_state = state;
    state = new_state;
    pthread_mutex_unlock(&lock);
    if (old_state == new_state)
        return;
    STATE_CHANGE *change = malloc(sizeof *change);
    change->old_state = old_state;
    change->new_state = new_state;
    change->reason = reason;
    pthread_t thread;
    pthread_create(&thread, NULL, notify, change);
    pthread_detach(thread);
}

static int valid(void *handle)
{
    pthread_mutex_lock(&lock);
    int ok = opened && handle == HANDLE_VALUE;
    pthread_mutex_unlock(&lock);
    return ok;
}

uint32_t WlanOpenHandle(uint32_t client_version, void *reserved, uint32_t *negotiated_version, void **handle)
{
    pthread_mutex_lock(&lock);
    opened = 1;
    pthread_mutex_unlock(&lock);
    *negotiated_version = client_version;
    *handle = HANDLE_VALUE;
    say("WlanOpenHandle");
    return ERROR_SUCCESS;
}

uint32_t WlanCloseHandle(void *handle, void *reserved)
{
    if (!valid(handle))
        return ERROR_INVALID_HANDLE;
    pthread_mutex_lock(&lock);
    opened = 0;
    callback = NULL;
    pthread_mutex_unlock(&lock);
    say("WlanCloseHandle");
    return ERROR_SUCCESS;
}

uint32_t WlanRegisterNotification(void *handle, uint32_t source, int ignore_duplicate, WLAN_NOTIFICATION_CALLBACK function,
                                  void *context, void *reserved, uint32_t *previous_source)
{
    if (!valid(handle))
        return ERROR_INVALID_HANDLE;
    pthread_mutex_lock(&lock);
    callback = function;
    callback_context = context;
    pthread_mutex_unlock(&lock);
    if (previous_source != NULL)
        *previous_source = 0;
    fprintf(stderr, "wlanapi: WlanRegisterNotification source=0x%X\n", source);
    fflush(stderr);
    return ERROR_SUCCESS;
}

uint32_t WlanHostedNetworkInitSettings(void *handle, int32_t *fail_reason, void *reserved)
{
    if (!valid(handle))
        return ERROR_INVALID_HANDLE;
    *fail_reason = REASON_SUCCESS;
    say("WlanHostedNetworkInitSettings");
    return ERROR_SUCCESS;
}

/* Like the service, hands back a status that it allocates and WlanFreeMemory frees. */
uint32_t WlanHostedNetworkQueryStatus(void *handle, HOSTED_NETWORK_STATUS **status_out, void *reserved)
{
    if (!valid(handle))
        return ERROR_INVALID_HANDLE;
    HOSTED_NETWORK_STATUS *status = calloc(1, sizeof *status);
    *status_out = status;
    pthread_mutex_lock(&lock);
    status->state.old_state = state;
    status->state.new_state = state;
    pthread_mutex_unlock(&lock);
    fprintf(stderr, "wlanapi: WlanHostedNetworkQueryStatus state=%s\n", status->state.new_state == STATE_ACTIVE ? "active" : "idle");
    fflush(stderr);
    return ERROR_SUCCESS;
}

void WlanFreeMemory(void *memory)
{
    free(memory);
    say("WlanFreeMemory");
}

uint32_t WlanHostedNetworkSetSecondaryKey(void *handle, uint32_t key_length, const char *key, int is_pass_phrase,
                                          int persistent, int32_t *fail_reason, void *reserved)
{
    if (!valid(handle))
        return ERROR_INVALID_HANDLE;
    if (key == NULL || key_length == 0)
        return ERROR_INVALID_PARAMETER;
    fprintf(stderr, "wlanapi: WlanHostedNetworkSetSecondaryKey key=%.*s passphrase=%d persistent=%d\n",
            (int)key_length - 1, key, is_pass_phrase != 0, persistent != 0);
    fflush(stderr);
    return ERROR_SUCCESS;
}

uint32_t WlanHostedNetworkSetProperty(void *handle, int32_t opcode, uint32_t size, void *data, int32_t *fail_reason, void *reserved)
{
    if (!valid(handle))
        return ERROR_INVALID_HANDLE;
    if (opcode == 0 && size >= sizeof(CONNECTION_SETTINGS)) {
        CONNECTION_SETTINGS *settings = data;
        fprintf(stderr, "wlanapi: WlanHostedNetworkSetProperty ssid=%.*s max_peers=%u\n",
                (int)(settings->length < 32 ? settings->length : 32), settings->ssid, settings->max_peers);
    } else {
        fprintf(stderr, "wlanapi: WlanHostedNetworkSetProperty opcode=%d size=%u\n", opcode, size);
    }
    fflush(stderr);
    return ERROR_SUCCESS;
}

uint32_t WlanHostedNetworkStartUsing(void *handle, int32_t *fail_reason, void *reserved)
{
    if (!valid(handle))
        return ERROR_INVALID_HANDLE;
    *fail_reason = REASON_SUCCESS;
    say("WlanHostedNetworkStartUsing");
    change_state(STATE_ACTIVE, REASON_USER_ACTION);
    return ERROR_SUCCESS;
}

uint32_t WlanHostedNetworkStopUsing(void *handle, int32_t *fail_reason, void *reserved)
{
    if (!valid(handle))
        return ERROR_INVALID_HANDLE;
    *fail_reason = REASON_SUCCESS;
    say("WlanHostedNetworkStopUsing");
    change_state(STATE_IDLE, REASON_USER_ACTION);
    return ERROR_SUCCESS;
}

uint32_t WlanHostedNetworkForceStop(void *handle, int32_t *fail_reason, void *reserved)
{
    if (!valid(handle))
        return ERROR_INVALID_HANDLE;
    *fail_reason = REASON_SUCCESS;
    say("WlanHostedNetworkForceStop");
    change_state(STATE_IDLE, REASON_USER_ACTION);
    return ERROR_SUCCESS;
}
