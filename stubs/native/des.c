/* Stand-in for des.dll: des3Encrypt / des3Decrypt as GFunc declares them
 * (int f(string text, string key, byte[] out, int size); GFunc.StrEncrypt / StrDecrypt read `out`
 * as NUL-terminated text).
 * Triple DES (DES-EDE3, ECB, PKCS#7 padding) by OpenSSL's libcrypto. The 24-byte key is the key
 * text repeated: an 8-character key gives K1 = K2 = K3, a 16-character one K3 = K1; longer keys
 * are cut at 24 bytes. The cipher text is written as upper-case hex, so it stays text.
 * Both return the length written to `out` (without the NUL), or -1 when nothing could be made
 * (empty key, output too small, text that is not this cipher's hex); `out` is then "". */
#include <string.h>
#include <stdio.h>
#include <openssl/evp.h>

static int run(int enc, const unsigned char *in, int inlen, const char *key,
               unsigned char *out, int *outlen)
{
    unsigned char k[24];
    int i, n = 0, m = 0, ok;
    size_t kl = key ? strlen(key) : 0;
    EVP_CIPHER_CTX *ctx;
    if (kl == 0) return 0;
    for (i = 0; i < 24; i++) k[i] = (unsigned char)key[i % kl];
    ctx = EVP_CIPHER_CTX_new();
    ok = ctx && EVP_CipherInit_ex(ctx, EVP_des_ede3_ecb(), NULL, k, NULL, enc)
         && EVP_CipherUpdate(ctx, out, &n, in, inlen)
         && EVP_CipherFinal_ex(ctx, out + n, &m);
    EVP_CIPHER_CTX_free(ctx);
    *outlen = n + m;
    return ok;
}

int des3Encrypt(const char *src, const char *key, char *out, int size)
{
    int len = src ? (int)strlen(src) : 0, n, i;
    unsigned char buf[len + 8];
    if (size <= 0) return -1;
    out[0] = 0;
    if ((len / 8 + 1) * 16 >= size || !run(1, (const unsigned char *)(src ? src : ""), len, key, buf, &n))
        return -1;
    for (i = 0; i < n; i++) sprintf(out + 2 * i, "%02X", buf[i]);
    return 2 * n;
}

int des3Decrypt(const char *enc, const char *key, char *out, int size)
{
    int len = enc ? (int)strlen(enc) : 0, n, i;
    unsigned char bin[len / 2 + 1], buf[len / 2 + 8];
    unsigned int b;
    if (size <= 0) return -1;
    out[0] = 0;
    if (len == 0) return 0;
    if (len % 16 != 0) return -1;
    for (i = 0; i < len / 2; i++) {
        if (sscanf(enc + 2 * i, "%2x", &b) != 1) return -1;
        bin[i] = (unsigned char)b;
    }
    if (!run(0, bin, len / 2, key, buf, &n) || n >= size) return -1;
    memcpy(out, buf, n);
    out[n] = 0;
    return n;
}
