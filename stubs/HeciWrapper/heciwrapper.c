/*
 * Stand-in for HeciWrapper.dll, the Windows library through which the AMT stack talks to the
 * Management Engine (HECI). On Linux the engine is reached through the MEI driver: HECI_Init
 * opens /dev/mei0, the connect ioctl (function 0x801) connects to the firmware client whose
 * GUID it is given, and messages are written and read on that descriptor. Without the device
 * (no MEI driver, as on most test machines) HECI_Init fails and the stack goes on without HECI.
 */
#include <fcntl.h>
#include <poll.h>
#include <string.h>
#include <unistd.h>
#include <sys/ioctl.h>

/* The MEI driver's connect call (as in <linux/mei.h>): in, the client's 16-byte GUID; out, its
 * maximum message length and protocol version. */
struct mei_client { unsigned int max_msg_length; unsigned char protocol_version; unsigned char reserved[3]; };
struct mei_connect_client_data {
    union { unsigned char in_client_uuid[16]; struct mei_client out_client_properties; };
};
#define IOCTL_MEI_CONNECT_CLIENT _IOWR('H', 0x01, struct mei_connect_client_data)

#define HECI_STATUS_OK 0
#define HECI_STATUS_LOCATE_DEVICE_ERROR 0x2001

static int fd = -1;
static unsigned int max_msg = 0;

int HECI_Init(const unsigned char *guid)
{
    (void)guid;
    if (fd >= 0) return HECI_STATUS_OK;
    fd = open("/dev/mei0", O_RDWR);
    if (fd < 0) fd = open("/dev/mei", O_RDWR);
    return fd < 0 ? HECI_STATUS_LOCATE_DEVICE_ERROR : HECI_STATUS_OK;
}

void HECI_Deinit(void)
{
    if (fd >= 0) close(fd);
    fd = -1;
}

/* Function 0x800: driver version (major, minor, hotfix, build as 1+1+1+2 bytes); the MEI
 * driver has no version call, so it reports 0.0.0.0. Function 0x801: connect to the client
 * with the 16-byte GUID in inbuf; the reply is the client's maximum message length (4 bytes)
 * and protocol version (1 byte). Returns the number of reply bytes, or -1. */
int HECI_doIoctl(int code, void *inbuf, int inlen, void *outbuf, int outlen)
{
    int function = (code >> 2) & 0xFFF;
    if (fd < 0 || outlen < 5) return -1;
    if (function == 0x800) {
        memset(outbuf, 0, 5);
        return 5;
    }
    if (function == 0x801 && inlen == 16) {
        struct mei_connect_client_data data;
        memset(&data, 0, sizeof(data));
        memcpy(data.in_client_uuid, inbuf, 16);
        if (ioctl(fd, IOCTL_MEI_CONNECT_CLIENT, &data) < 0) return -1;
        max_msg = data.out_client_properties.max_msg_length;
        memcpy(outbuf, &max_msg, 4);
        ((unsigned char *)outbuf)[4] = data.out_client_properties.protocol_version;
        return 5;
    }
    return -1;
}

static int wait_for(short events, int timeout)
{
    struct pollfd p;
    p.fd = fd; p.events = events; p.revents = 0;
    return poll(&p, 1, timeout) > 0 && (p.revents & events);
}

int HECI_SendMessage(const void *buffer, int len, int timeout)
{
    if (fd < 0 || !wait_for(POLLOUT, timeout)) return -1;
    return (int)write(fd, buffer, len);
}

int HECI_ReceiveMessage(void *buffer, int len, int timeout)
{
    if (fd < 0 || !wait_for(POLLIN, timeout)) return -1;
    return (int)read(fd, buffer, len);
}

unsigned long HECI_GetBufferSize(void)
{
    return max_msg;
}

void *HECI_GetHandle(void)
{
    return (void *)(long)fd;
}
