/* Stand-in for the Windows iphlpapi.dll function SendARP that the console calls through P/Invoke:
   looks the destination up in the Linux kernel's ARP table (/proc/net/arp); when it is not there,
   one UDP datagram to the address makes the kernel resolve it, and the table is read again.
   The MAC is written in wire order into the caller's buffer, as SendARP does. */
#include <stdio.h>
#include <string.h>
#include <unistd.h>
#include <arpa/inet.h>
#include <netinet/in.h>
#include <sys/socket.h>

#define NO_ERROR 0
#define ERROR_BAD_NET_NAME 67

static int lookup(const char *ip, unsigned char *mac)
{
    char line[256], addr[64], hw[64];
    unsigned int b[6];
    int found = 0, i;
    FILE *f = fopen("/proc/net/arp", "r");
    if (!f) return 0;
    while (!found && fgets(line, sizeof line, f))
        if (sscanf(line, "%63s %*s %*s %63s", addr, hw) == 2 && strcmp(addr, ip) == 0
            && sscanf(hw, "%x:%x:%x:%x:%x:%x", &b[0], &b[1], &b[2], &b[3], &b[4], &b[5]) == 6
            && strcmp(hw, "00:00:00:00:00:00") != 0) {
            for (i = 0; i < 6; i++) mac[i] = (unsigned char)b[i];
            found = 1;
        }
    fclose(f);
    return found;
}

int SendARP(unsigned int dest, unsigned int src, void *pMacAddr, unsigned int *PhyAddrLen)
{
    struct in_addr a = { dest };
    struct sockaddr_in sa;
    unsigned char mac[6];
    char ip[INET_ADDRSTRLEN];
    int s, tries;
    (void)src;
    inet_ntop(AF_INET, &a, ip, sizeof ip);
    for (tries = 0; tries < 2 && !lookup(ip, mac); tries++) {
        memset(&sa, 0, sizeof sa);
        sa.sin_family = AF_INET;
        sa.sin_port = htons(9);
        sa.sin_addr = a;
        s = socket(AF_INET, SOCK_DGRAM, 0);
        if (s >= 0) { sendto(s, "", 0, 0, (struct sockaddr *)&sa, sizeof sa); close(s); }
        usleep(300000);
    }
    if (!lookup(ip, mac)) return ERROR_BAD_NET_NAME;
    if (*PhyAddrLen > 6) *PhyAddrLen = 6;
    memcpy(pMacAddr, mac, *PhyAddrLen);
    return NO_ERROR;
}
