/* Stand-in for dcrf32.dll, the library of the Decard D3 card reader ("德卡D3"), with the nine
 * functions D3_M1 declares. There is no device: the reader always finds one Mifare Classic 1K
 * card whose 64 blocks of 16 bytes are kept in a file, $PUBVIP_CARD_FILE (default
 * <temp folder>/pubvip_card.bin). A missing file is a new blank card: random 4-byte serial in
 * block 0, zero data blocks, every sector trailer with key A = key B = FF FF FF FF FF FF.
 * As on the device: dc_init opens the reader (handle >= 0), dc_card_double selects the card and
 * gives its serial (here as 8 hex characters), a key is loaded (dc_load_key: 6 bytes as given;
 * dc_load_key_hex: 12 hex characters) and checked with dc_authentication, or checked at once with
 * dc_authentication_pass_hex; mode 0 is key A, 4 is key B. dc_read / dc_write move the 16 bytes
 * of a block of the authenticated sector as they are (a write takes the bytes up to the NUL and
 * pads with zeros; a read ends them with a NUL); block 0 can't be written.
 * The reader's state (selected card, authenticated sector, loaded keys) is one for all handles,
 * as it lives in the device. Functions return 0 when done, non-zero otherwise. */
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <stdint.h>
#include <time.h>
#include <unistd.h>

#define BLOCKS 64
static int handles, selected, auth_sector = -1;
static unsigned char keys[2][16][6];  /* loaded keys: [A/B][sector] */

static const char *card_path(void)
{
    static char path[4096];
    const char *p = getenv("PUBVIP_CARD_FILE"), *t = getenv("TMPDIR");
    if (p && *p) return p;
    snprintf(path, sizeof path, "%s/pubvip_card.bin", t && *t ? t : "/tmp");
    return path;
}

static int save_card(unsigned char card[BLOCKS][16])
{
    FILE *f = fopen(card_path(), "wb");
    int ok = f && fwrite(card, 16, BLOCKS, f) == BLOCKS;
    return (f && fclose(f) == 0 && ok) ? 0 : -1;
}

static int load_card(unsigned char card[BLOCKS][16])
{
    FILE *f = fopen(card_path(), "rb");
    int i, n;
    if (f) {
        n = (int)fread(card, 16, BLOCKS, f);
        fclose(f);
        return n == BLOCKS ? 0 : -1;
    }
    memset(card, 0, BLOCKS * 16);
    srand((unsigned)time(NULL) ^ (unsigned)getpid());
    for (i = 0; i < 4; i++) card[0][i] = (unsigned char)rand();
    card[0][4] = card[0][0] ^ card[0][1] ^ card[0][2] ^ card[0][3];
    for (i = 3; i < BLOCKS; i += 4) {
        memset(card[i], 0xFF, 16);
        memcpy(card[i] + 6, "\xFF\x07\x80\x69", 4);
    }
    return save_card(card);
}

static int key_index(int mode, int secnr)
{
    return (mode != 0 && mode != 4) || secnr < 0 || secnr > 15 ? -1 : mode / 4;
}

static int hex_key(const char *hex, unsigned char key[6])
{
    unsigned int b;
    int i;
    if (!hex || strlen(hex) != 12) return -1;
    for (i = 0; i < 6; i++) {
        if (sscanf(hex + 2 * i, "%2x", &b) != 1) return -1;
        key[i] = (unsigned char)b;
    }
    return 0;
}

static int authenticate(int mode, int secnr, const unsigned char key[6])
{
    unsigned char card[BLOCKS][16];
    int k = key_index(mode, secnr);
    auth_sector = -1;
    if (!selected || k < 0 || load_card(card) != 0) return -1;
    if (memcmp(card[secnr * 4 + 3] + (k ? 10 : 0), key, 6) != 0) return -1;
    auth_sector = secnr;
    return 0;
}

int32_t dc_init(int16_t port, int32_t baud)
{
    (void)port; (void)baud;
    return ++handles;
}

int16_t dc_exit(int32_t icdev)
{
    if (icdev <= 0 || icdev > handles) return -1;
    selected = 0;
    auth_sector = -1;
    return 0;
}

int16_t dc_card_double(int32_t icdev, unsigned char model, char *snr)
{
    unsigned char card[BLOCKS][16];
    (void)model;
    selected = 0;
    auth_sector = -1;
    if (icdev <= 0 || icdev > handles || load_card(card) != 0) return -1;
    sprintf(snr, "%02X%02X%02X%02X", card[0][0], card[0][1], card[0][2], card[0][3]);
    selected = 1;
    return 0;
}

int32_t dc_load_key(int32_t icdev, int32_t mode, int32_t secnr, const char *nkey)
{
    int k = key_index(mode, secnr);
    if (icdev <= 0 || k < 0 || !nkey) return -1;
    memset(keys[k][secnr], 0, 6);
    strncpy((char *)keys[k][secnr], nkey, 6);
    return 0;
}

int32_t dc_load_key_hex(int32_t icdev, int32_t mode, int32_t secnr, const char *nkey)
{
    int k = key_index(mode, secnr);
    if (icdev <= 0 || k < 0) return -1;
    return hex_key(nkey, keys[k][secnr]);
}

int32_t dc_authentication(int32_t icdev, int32_t mode, int32_t secnr)
{
    int k = key_index(mode, secnr);
    if (icdev <= 0 || k < 0) return -1;
    return authenticate(mode, secnr, keys[k][secnr]);
}

int32_t dc_authentication_pass_hex(int32_t icdev, int32_t mode, int32_t secnr, const char *nkey)
{
    unsigned char key[6];
    if (icdev <= 0 || hex_key(nkey, key) != 0) return -1;
    return authenticate(mode, secnr, key);
}

int32_t dc_read(int32_t icdev, int32_t adr, char *sdata)
{
    unsigned char card[BLOCKS][16];
    if (icdev <= 0 || !selected || adr < 0 || adr >= BLOCKS || adr / 4 != auth_sector
        || load_card(card) != 0)
        return -1;
    memcpy(sdata, card[adr], 16);
    sdata[16] = 0;
    return 0;
}

int32_t dc_write(int32_t icdev, int32_t adr, const char *sdata)
{
    unsigned char card[BLOCKS][16];
    if (icdev <= 0 || !selected || adr <= 0 || adr >= BLOCKS || adr / 4 != auth_sector
        || !sdata || load_card(card) != 0)
        return -1;
    memset(card[adr], 0, 16);
    strncpy((char *)card[adr], sdata, 16);
    return save_card(card);
}
