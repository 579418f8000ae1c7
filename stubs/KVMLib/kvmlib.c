/* Stand-in for the outside native KVM redirection library KVMLib.dll (built as libKVMLib.so and
 * mapped with <dllmap>). KVM_Start asks the caller for the connection settings, listens on a free
 * loopback port and returns it; the first viewer that connects there is relayed to the device's
 * redirection port (16994) after the redirection handshake: StartRedirectionSession "KVMR", then
 * AuthenticateSession with the user name and password. With a proxy set, the device is reached
 * through it (SOCKS 5). TLS (16995) is not spoken: the certificates are only kept. */
#include <arpa/inet.h>
#include <netdb.h>
#include <netinet/in.h>
#include <pthread.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <poll.h>
#include <sys/socket.h>
#include <unistd.h>

#define FIELD 256
#pragma pack(push, 1)
typedef struct {
    char host[FIELD];
    unsigned short host_port;
    char user[FIELD];
    char pwd[FIELD];
    char proxy[FIELD];
    unsigned short proxy_port;
    char proxy_user[FIELD];
    char proxy_pwd[FIELD];
} ConnectionInfo;
#pragma pack(pop)

typedef void (*getConnectionInfo)(ConnectionInfo *info);

static getConnectionInfo callback;
static char certificates[3][1024];
static ConnectionInfo info;
static int listener = -1, viewer = -1, device = -1;
static pthread_t relay_thread;
static int relay_running;

static void keep(int i, const char *s) { snprintf(certificates[i], sizeof certificates[i], "%s", s ? s : ""); }

int KVM_Init(const char *root_cert, const char *personal_cert, const char *personal_pwd, getConnectionInfo p)
{
    callback = p;
    keep(0, root_cert); keep(1, personal_cert); keep(2, personal_pwd);
    return callback ? 0 : -1;
}

int KVM_Deinit(void) { callback = NULL; return 0; }

int KVM_SetCertificates(const char *root_cert, const char *personal_cert, const char *personal_pwd)
{
    keep(0, root_cert); keep(1, personal_cert); keep(2, personal_pwd);
    return 0;
}

static int full(int fd, void *b, int n, int writing)
{
    char *p = b;
    while (n > 0) {
        int k = writing ? (int)send(fd, p, n, MSG_NOSIGNAL) : (int)recv(fd, p, n, 0);
        if (k <= 0) return -1;
        p += k; n -= k;
    }
    return 0;
}

static int dial(const char *host, unsigned short port)
{
    struct addrinfo hints, *res;
    char service[8];
    int fd;
    memset(&hints, 0, sizeof hints);
    hints.ai_socktype = SOCK_STREAM;
    snprintf(service, sizeof service, "%u", port);
    if (getaddrinfo(host, service, &hints, &res) != 0) return -1;
    fd = socket(res->ai_family, SOCK_STREAM, 0);
    if (fd >= 0 && connect(fd, res->ai_addr, res->ai_addrlen) != 0) { close(fd); fd = -1; }
    freeaddrinfo(res);
    return fd;
}

/* The device, directly or through a SOCKS 5 proxy (no authentication, CONNECT by name). */
static int open_device(void)
{
    unsigned char b[600];
    int fd, n = (int)strlen(info.host);
    if (info.proxy[0] == 0) return dial(info.host, info.host_port);
    fd = dial(info.proxy, info.proxy_port);
    if (fd < 0) return -1;
    b[0] = 5; b[1] = 1; b[2] = 0;
    if (full(fd, b, 3, 1) || full(fd, b, 2, 0) || b[1] != 0) goto fail;
    b[0] = 5; b[1] = 1; b[2] = 0; b[3] = 3; b[4] = (unsigned char)n;
    memcpy(b + 5, info.host, n);
    b[5 + n] = info.host_port >> 8; b[6 + n] = info.host_port & 0xff;
    if (full(fd, b, 7 + n, 1) || full(fd, b, 5, 0) || b[1] != 0) goto fail;
    if (full(fd, b + 5, (b[3] == 3 ? b[4] : b[3] == 4 ? 15 : 3) + 2, 0)) goto fail;
    return fd;
fail:
    close(fd);
    return -1;
}

/* Redirection handshake for a KVM session; 0 when the device accepted the user. */
static int handshake(int fd)
{
    unsigned char b[FIELD * 2 + 16];
    int ul = (int)strlen(info.user), pl = (int)strlen(info.pwd), len;
    if (ul > 255) ul = 255;
    if (pl > 255) pl = 255;
    memcpy(b, "\x10\0\0\0KVMR", 8);
    if (full(fd, b, 8, 1) || full(fd, b, 13, 0) || b[0] != 0x11 || b[1] != 0) return -1;
    len = 2 + ul + pl;
    b[0] = 0x13; b[1] = b[2] = b[3] = 0; b[4] = 1;
    b[5] = len & 0xff; b[6] = (len >> 8) & 0xff; b[7] = b[8] = 0;
    b[9] = (unsigned char)ul; memcpy(b + 10, info.user, ul);
    b[10 + ul] = (unsigned char)pl; memcpy(b + 11 + ul, info.pwd, pl);
    if (full(fd, b, 9 + len, 1) || full(fd, b, 9, 0) || b[0] != 0x14 || b[1] != 0) return -1;
    len = b[5] | (b[6] << 8);
    while (len-- > 0) if (full(fd, b, 1, 0)) return -1;
    return 0;
}

static void *relay(void *unused)
{
    char buf[16384];
    int v = accept(listener, NULL, NULL);
    (void)unused;
    if (v < 0) return NULL;
    viewer = v;
    device = open_device();
    if (device >= 0 && handshake(device) == 0) {
        for (;;) {
            struct pollfd p[2] = { { viewer, POLLIN, 0 }, { device, POLLIN, 0 } };
            int from, to, n;
            if (poll(p, 2, -1) <= 0) break;
            from = p[0].revents ? viewer : device;
            to = from == viewer ? device : viewer;
            n = (int)recv(from, buf, sizeof buf, 0);
            if (n <= 0 || full(to, buf, n, 1)) break;
        }
    }
    shutdown(viewer, SHUT_RDWR);
    if (device >= 0) shutdown(device, SHUT_RDWR);
    return NULL;
}

int KVM_Stop(void);

int KVM_Start(unsigned short *port)
{
    struct sockaddr_in a;
    socklen_t l = sizeof a;
    if (!callback || !port) return -1;
    KVM_Stop();
    memset(&info, 0, sizeof info);
    callback(&info);
    listener = socket(AF_INET, SOCK_STREAM, 0);
    memset(&a, 0, sizeof a);
    a.sin_family = AF_INET;
    a.sin_addr.s_addr = htonl(INADDR_LOOPBACK);
    if (listener < 0 || bind(listener, (struct sockaddr *)&a, sizeof a) || listen(listener, 1)
        || getsockname(listener, (struct sockaddr *)&a, &l)) {
        if (listener >= 0) close(listener);
        listener = -1;
        return -1;
    }
    *port = ntohs(a.sin_port);
    relay_running = pthread_create(&relay_thread, NULL, relay, NULL) == 0;
    return relay_running ? 0 : -1;
}

int KVM_Stop(void)
{
    if (listener >= 0) shutdown(listener, SHUT_RDWR);
    if (viewer >= 0) shutdown(viewer, SHUT_RDWR);
    if (device >= 0) shutdown(device, SHUT_RDWR);
    if (relay_running) pthread_join(relay_thread, NULL);
    relay_running = 0;
    if (listener >= 0) close(listener);
    if (viewer >= 0) close(viewer);
    if (device >= 0) close(device);
    listener = viewer = device = -1;
    return 0;
}
