/*
 * Stand-in for IMRSDK.dll, the redirection library through which the AMT stack opens
 * Serial-over-LAN sessions. It keeps the called entry points: a client is a device address,
 * and a SOL session is a TCP connection to the device's redirection port 16994 with the
 * redirection messages: start session "SOL ", user name and password authentication, start
 * SOL, then terminal data both ways (0x28 to the host, 0x2A from it). It has no TLS (port
 * 16995): a TLS client gets IMR_RES_TLS_CONNECTION_FAILED.
 */
#include <netdb.h>
#include <poll.h>
#include <stdio.h>
#include <string.h>
#include <unistd.h>
#include <sys/socket.h>

#define IMR_RES_OK 0
#define IMR_RES_ERROR 1
#define IMR_RES_INVALID_PARAMETER 2
#define IMR_RES_NOT_INITIALIZED 3
#define IMR_RES_ALREADY_INITIALIZED 4
#define IMR_RES_SOCKET_ERROR 6
#define IMR_RES_SESSION_CLOSED 12
#define IMR_RES_TLS_CONNECTION_FAILED 26

#define CLI_TCP 1
#define CLI_TLS 2
#define MAX_CLIENTS 64

typedef struct { char user_name[128]; char user_pswd[128]; } TCPSessionParams;

static int initialized = 0;
static struct { int used; int type; char ip[256]; int sock; unsigned int seq; int left; } clients[MAX_CLIENTS];

static int send_all(int s, const unsigned char *b, int n)
{
    while (n > 0) {
        ssize_t k = send(s, b, n, MSG_NOSIGNAL);
        if (k <= 0) return -1;
        b += k; n -= (int)k;
    }
    return 0;
}

static int recv_all(int s, unsigned char *b, int n)
{
    while (n > 0) {
        ssize_t k = recv(s, b, n, 0);
        if (k <= 0) return -1;
        b += k; n -= (int)k;
    }
    return 0;
}

static void put32(unsigned char *b, unsigned int v) { b[0] = v; b[1] = v >> 8; b[2] = v >> 16; b[3] = v >> 24; }

/* Start session, authenticate, start SOL. Returns IMR_RES_OK or an error. */
static int handshake(int s, const TCPSessionParams *params)
{
    unsigned char b[600];
    static const unsigned char start[8] = { 0x10, 0, 0, 0, 'S', 'O', 'L', ' ' };
    int ul = (int)strnlen(params->user_name, 128), pl = (int)strnlen(params->user_pswd, 128), n;
    if (send_all(s, start, 8) || recv_all(s, b, 13) || b[0] != 0x11 || b[1] != 0) return IMR_RES_ERROR;
    /* authentication with user name and password (type 1) */
    memset(b, 0, 9);
    b[0] = 0x13; b[4] = 1; put32(b + 5, 2 + ul + pl);
    b[9] = (unsigned char)ul; memcpy(b + 10, params->user_name, ul);
    b[10 + ul] = (unsigned char)pl; memcpy(b + 11 + ul, params->user_pswd, pl);
    n = 11 + ul + pl;
    if (send_all(s, b, n) || recv_all(s, b, 9) || b[0] != 0x14) return IMR_RES_ERROR;
    n = b[5] | (b[6] << 8) | (b[7] << 16) | (b[8] << 24);
    if (b[1] != 0) return IMR_RES_ERROR;
    while (n-- > 0) if (recv_all(s, b, 1)) return IMR_RES_ERROR;
    memset(b, 0, 24);
    b[0] = 0x20;
    if (send_all(s, b, 24) || recv_all(s, b, 23) || b[0] != 0x21) return IMR_RES_ERROR;
    return IMR_RES_OK;
}

int IMR_Init(void *version, const char *ini_file)
{
    (void)version; (void)ini_file;
    if (initialized) return IMR_RES_ALREADY_INITIALIZED;
    initialized = 1;
    return IMR_RES_OK;
}

int IMR_AddClient(int type, const char *ip, void *guid, unsigned int *client_id)
{
    (void)guid;
    if (!initialized) return IMR_RES_NOT_INITIALIZED;
    if (ip == NULL || client_id == NULL) return IMR_RES_INVALID_PARAMETER;
    for (unsigned int i = 0; i < MAX_CLIENTS; i++) {
        if (clients[i].used) continue;
        clients[i].used = 1;
        clients[i].type = type;
        clients[i].sock = -1;
        snprintf(clients[i].ip, sizeof(clients[i].ip), "%s", ip);
        *client_id = i;
        return IMR_RES_OK;
    }
    return IMR_RES_ERROR;
}

static int valid(unsigned int id) { return initialized && id < MAX_CLIENTS && clients[id].used; }

int IMR_SOLOpenTCPSession(unsigned int id, TCPSessionParams *params, void *timeouts, void *loopback)
{
    struct addrinfo hints, *res, *a;
    (void)params; (void)timeouts; (void)loopback;
    if (!valid(id)) return IMR_RES_INVALID_PARAMETER;
    if (clients[id].type == CLI_TLS) return IMR_RES_TLS_CONNECTION_FAILED;
    if (clients[id].sock >= 0) return IMR_RES_OK;
    memset(&hints, 0, sizeof(hints));
    hints.ai_socktype = SOCK_STREAM;
    if (getaddrinfo(clients[id].ip, "16994", &hints, &res) != 0) return IMR_RES_SOCKET_ERROR;
    for (a = res; a != NULL; a = a->ai_next) {
        int s = socket(a->ai_family, a->ai_socktype, a->ai_protocol);
        if (s < 0) continue;
        if (connect(s, a->ai_addr, a->ai_addrlen) == 0) { clients[id].sock = s; break; }
        close(s);
    }
    freeaddrinfo(res);
    if (clients[id].sock < 0) return IMR_RES_SOCKET_ERROR;
    clients[id].seq = 0;
    clients[id].left = 0;
    if (params == NULL || handshake(clients[id].sock, params) != IMR_RES_OK) {
        close(clients[id].sock);
        clients[id].sock = -1;
        return IMR_RES_ERROR;
    }
    return IMR_RES_OK;
}

/* Each piece of at most 0xFFFF bytes goes out as a 0x28 message: <0x28 0 0 0><seq 4><len 2><data>. */
int IMR_SOLSendText(unsigned int id, const unsigned char *data, int len)
{
    unsigned char h[10];
    if (!valid(id) || clients[id].sock < 0) return IMR_RES_SESSION_CLOSED;
    while (len > 0) {
        int n = len > 0xFFFF ? 0xFFFF : len;
        memset(h, 0, 10);
        h[0] = 0x28; put32(h + 4, clients[id].seq++); h[8] = n; h[9] = n >> 8;
        if (send_all(clients[id].sock, h, 10) || send_all(clients[id].sock, data, n)) return IMR_RES_SESSION_CLOSED;
        data += n; len -= n;
    }
    return IMR_RES_OK;
}

/* Waits up to 100 ms for host data (0x2A messages: <0x2A 0 0 0><seq 4><len 2><data>); *len is the
 * number of data bytes read, 0 when none arrived. A message longer than the buffer is read over
 * several calls. */
int IMR_SOLReceiveText(unsigned int id, unsigned char *data, int *len)
{
    struct pollfd p;
    unsigned char h[10];
    int s, n;
    if (!valid(id) || clients[id].sock < 0) return IMR_RES_SESSION_CLOSED;
    s = clients[id].sock;
    p.fd = s; p.events = POLLIN; p.revents = 0;
    if (clients[id].left == 0) {
        if (poll(&p, 1, 100) <= 0) { *len = 0; return IMR_RES_OK; }
        if (recv_all(s, h, 10) || h[0] != 0x2A) return IMR_RES_SESSION_CLOSED;
        clients[id].left = h[8] | (h[9] << 8);
    }
    n = clients[id].left < *len ? clients[id].left : *len;
    if (n > 0 && recv_all(s, data, n)) return IMR_RES_SESSION_CLOSED;
    clients[id].left -= n;
    *len = n;
    return IMR_RES_OK;
}

int IMR_SOLCloseSession(unsigned int id)
{
    if (!valid(id)) return IMR_RES_INVALID_PARAMETER;
    if (clients[id].sock >= 0) {
        static const unsigned char end[4] = { 0x18, 0, 0, 0 };
        send_all(clients[id].sock, end, 4);
        close(clients[id].sock);
    }
    clients[id].sock = -1;
    return IMR_RES_OK;
}

int IMR_RemoveClient(unsigned int id)
{
    if (!valid(id)) return IMR_RES_INVALID_PARAMETER;
    IMR_SOLCloseSession(id);
    clients[id].used = 0;
    return IMR_RES_OK;
}
