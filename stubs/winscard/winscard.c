/*
 * Stand-in for winscard.dll (the PC/SC reader library), built as libwinscard.so beside the
 * program, where Mono finds it for [DllImport("winscard.dll")] with no mapping.
 *
 * It plays one reader with one PyroNFC sensor's tag on it. The tag's memory (4-byte pages) is
 * loaded on the first connect from the file named by WINSCARD_STUB_DATA, or else from
 * winscard-tag.txt beside this library, and keeps what is written until the program ends.
 * The card commands are the PC/SC ones for storage cards: READ BINARY (FF B0 P1 P2 Le) and
 * UPDATE BINARY (FF D6 P1 P2 Lc data), with the page address in P1 P2.
 *
 * Like the sensor, it takes a 64-byte block written at page 0x04 into the block at page 0x14
 * (settings) or 0x30 (calibration) whose first 12 bytes (the NDEF record header) it carries.
 *
 * Handles and lengths are 32-bit, as in the program's declarations (Windows' types).
 */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <libgen.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

#define SCARD_S_SUCCESS 0
#define SCARD_E_INVALID_HANDLE ((int32_t)0x80100003)
#define SCARD_E_INSUFFICIENT_BUFFER ((int32_t)0x80100008)
#define SCARD_E_UNKNOWN_READER ((int32_t)0x80100009)
#define SCARD_E_NO_SMARTCARD ((int32_t)0x8010000C)
#define SCARD_PROTOCOL_T1 2

#define READER_NAME "Stand-in NFC Reader 0"
#define PAGES 0x80
#define MAILBOX 0x04
#define BLOCK_SIZE 64
#define HEADER_SIZE 12
#define MAX_CARDS 8

typedef struct
{
    int32_t dwProtocol;
    int32_t cbPciLength;
} SCARD_IO_REQUEST;

static uint8_t memory[PAGES * 4];
static int loaded;
static int32_t contexts;
static int cards_open[MAX_CARDS];

/* Fills memory from lines "page: byte byte ..." (hex); '#' starts a comment. */
static int load_memory(void)
{
    char path[4096], line[512];
    const char *name = getenv("WINSCARD_STUB_DATA");
    Dl_info info;
    FILE *f;

    if (name == NULL && dladdr((void *)load_memory, &info) && info.dli_fname != NULL)
    {
        snprintf(line, sizeof line, "%s", info.dli_fname);
        snprintf(path, sizeof path, "%s/winscard-tag.txt", dirname(line));
        name = path;
    }
    if (name == NULL || (f = fopen(name, "r")) == NULL)
    {
        fprintf(stderr, "winscard stand-in: no tag memory file %s\n", name ? name : "");
        return 0;
    }
    while (fgets(line, sizeof line, f) != NULL)
    {
        char *p = strchr(line, '#');
        unsigned page, byte;
        int n, at;

        if (p != NULL)
            *p = 0;
        if (sscanf(line, " %x :%n", &page, &n) != 1)
            continue;
        at = page * 4;
        for (p = line + n; sscanf(p, "%x%n", &byte, &n) == 1 && at < (int)sizeof memory; p += n)
            memory[at++] = (uint8_t)byte;
    }
    fclose(f);
    return 1;
}

/* The sensor's side: a block in the mailbox replaces the block with the same header. */
static void take_mailbox(void)
{
    static const int blocks[] = { 0x14, 0x30 };
    uint8_t *mail = memory + MAILBOX * 4;

    for (int i = 0; i < 2; i++)
    {
        uint8_t *block = memory + blocks[i] * 4;
        if (memcmp(mail, block, HEADER_SIZE) == 0)
            memcpy(block, mail, BLOCK_SIZE);
    }
}

int32_t SCardEstablishContext(int32_t dwScope, int32_t pvReserved1, int32_t pvReserved2, int32_t *phContext)
{
    *phContext = ++contexts;
    return SCARD_S_SUCCESS;
}

int32_t SCardReleaseContext(int32_t hContext)
{
    return (hContext > 0 && hContext <= contexts) ? SCARD_S_SUCCESS : SCARD_E_INVALID_HANDLE;
}

int32_t SCardListReadersA(int32_t hContext, const char *mszGroups, char *mszReaders, int32_t *pcchReaders)
{
    /* the name, its terminator and the list's terminator */
    int32_t needed = sizeof READER_NAME + 1;

    if (hContext <= 0 || hContext > contexts)
        return SCARD_E_INVALID_HANDLE;
    if (mszReaders != NULL)
    {
        if (*pcchReaders < needed)
            return SCARD_E_INSUFFICIENT_BUFFER;
        memcpy(mszReaders, READER_NAME "\0", needed);
    }
    *pcchReaders = needed;
    return SCARD_S_SUCCESS;
}

int32_t SCardConnectA(int32_t hContext, const char *szReader, int32_t dwShareMode, int32_t dwPreferredProtocols,
                      int32_t *phCard, int32_t *pdwActiveProtocol)
{
    if (hContext <= 0 || hContext > contexts)
        return SCARD_E_INVALID_HANDLE;
    if (szReader == NULL || strcmp(szReader, READER_NAME) != 0)
        return SCARD_E_UNKNOWN_READER;
    if (!loaded)
        loaded = load_memory();
    if (!loaded)
        return SCARD_E_NO_SMARTCARD;
    for (int i = 0; i < MAX_CARDS; i++)
    {
        if (!cards_open[i])
        {
            cards_open[i] = 1;
            *phCard = i + 1;
            *pdwActiveProtocol = SCARD_PROTOCOL_T1;
            return SCARD_S_SUCCESS;
        }
    }
    return SCARD_E_NO_SMARTCARD;
}

int32_t SCardDisconnect(int32_t hCard, int32_t dwDisposition)
{
    if (hCard <= 0 || hCard > MAX_CARDS || !cards_open[hCard - 1])
        return SCARD_E_INVALID_HANDLE;
    cards_open[hCard - 1] = 0;
    return SCARD_S_SUCCESS;
}

int32_t SCardTransmit(int32_t hCard, const SCARD_IO_REQUEST *pioSendPci, const uint8_t *pbSendBuffer, int32_t cbSendLength,
                      SCARD_IO_REQUEST *pioRecvPci, uint8_t *pbRecvBuffer, int32_t *pcbRecvLength)
{
    int32_t length = 0;
    uint16_t sw = 0x9000;

    if (hCard <= 0 || hCard > MAX_CARDS || !cards_open[hCard - 1])
        return SCARD_E_INVALID_HANDLE;

    if (cbSendLength < 5)
        sw = 0x6700;                                    /* wrong length */
    else if (pbSendBuffer[0] != 0xFF)
        sw = 0x6E00;                                    /* class not supported */
    else
    {
        int at = ((pbSendBuffer[2] << 8) | pbSendBuffer[3]) * 4;
        int count = pbSendBuffer[4];

        if (pbSendBuffer[1] == 0xB0)
        {
            if (count == 0)
                count = 256;
            if (at + count > (int)sizeof memory)
                sw = 0x6B00;                            /* outside the memory */
            else if (*pcbRecvLength < count + 2)
                return SCARD_E_INSUFFICIENT_BUFFER;
            else
            {
                memcpy(pbRecvBuffer, memory + at, count);
                length = count;
            }
        }
        else if (pbSendBuffer[1] == 0xD6)
        {
            if (cbSendLength != 5 + count)
                sw = 0x6700;
            else if (at + count > (int)sizeof memory)
                sw = 0x6B00;
            else
            {
                memcpy(memory + at, pbSendBuffer + 5, count);
                if (at == MAILBOX * 4)
                    take_mailbox();
            }
        }
        else
            sw = 0x6D00;                                /* instruction not supported */
    }

    if (*pcbRecvLength < length + 2)
        return SCARD_E_INSUFFICIENT_BUFFER;
    pbRecvBuffer[length] = (uint8_t)(sw >> 8);
    pbRecvBuffer[length + 1] = (uint8_t)sw;
    *pcbRecvLength = length + 2;
    return SCARD_S_SUCCESS;
}
