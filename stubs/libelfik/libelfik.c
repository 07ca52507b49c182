/*
 * libelfik.c - stand-in of the meter maker's native library libelfik.dll, which cannot be had.
 * It keeps one heat meter's state in memory: every call of ElfSerwis reads or changes that
 * state, so what a job writes is what a later read returns. No port or network is opened; the meter
 * answers when the channel set by libElfPortSet/libElfTcpipSet equals its network number (B2[8]).
 * File functions (calibration, regulation segment, report) really write and read files.
 * Build: gcc -shared -fPIC -O1 -o libelfik.so libelfik.c  (Mono finds libelfik.dll as libelfik.so).
 *
 * Marshalling under Mono, as the C# callers declare it:
 *  - int[] and byte[] arrive pinned in place, so the managed array's length stands just before the
 *    data; no call writes beyond it (segment A buffers hold 11, 10 or 9 ints).
 *  - char[] (ANSI) arrives as a 1-byte copy with no terminating zero, in a zero-filled stack block
 *    rounded up to 16 bytes; tekst() finds where the text ends.
 *  - libElfGetLastError serves both `IntPtr f()` and `int f(out string)`: it returns the static
 *    text and, when the argument is the caller's out slot, stores a malloc'd copy there (Mono frees it).
 */
#define _GNU_SOURCE
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <time.h>
#include <sys/stat.h>

enum {
    ELF_OK, ELF_BRAK_ODPOWIEDZI, ELF_PARAMETR, ELF_NIEOBSLUGIWANE, ELF_PLIK_ZAPIS,
    ELF_PLIK_ODCZYT, ELF_PLIK_KROTKI, ELF_PLIK_DLUGI, ELF_POMIAR_NIEGOTOWY, ELF_TRYB
};

static const char *bledy[] = {
    "Operacja zakończona powodzeniem",
    "Brak odpowiedzi licznika",
    "Błędny parametr",
    "Funkcja nieobsługiwana przez licznik",
    "Błąd zapisu pliku",
    "Błąd odczytu pliku",
    "Plik kalibracji jest za krótki",
    "Plik kalibracji jest za długi",
    "Pomiar uśredniony nie jest gotowy",
    "Licznik nie jest w wymaganym trybie",
};

#define KAL_ROZMIAR 416
#define REG_ROZMIAR 16

static int ostatniBlad = ELF_OK;
static char bufBledu[128];
static char wersjaBiblioteki[] = "libelfik 1.0 (zamiennik)";

static struct {
    int ustawiony, tcp, port, predkosc, kanal;
    char parzystosc;
    char adres[64];
    unsigned odebrane;
} polaczenie;

/* The meter. Segment A per IndexA, B1 per IndexB1, B2 per IndexB2, B3 per IndexB3 (its TypII is A[8]). */
static struct {
    int a[11], b1[64], b2[23], chlodAktywny, chlodProg;
    int archIle[4];
    int kal[KAL_ROZMIAR], reg[REG_ROZMIAR];
    unsigned char wersjaC, wersjaR, autoLatoZima, rozmowa;
    long zegarPrzesuniecie;
    int zegarUstawiony;
    int mbusSiec, mbusId, mbusWersja, mbusKonf;
    int wartPocz[16];
    int nrFabrProdukcyjny, czasPracy, czasPrzekrDoba, czasPrzekrRok;
    int trybRegulacji, trybTestCiepla, testObjetosc, testCykle, regUsrednianie, usypianie;
    int cewka1, cewka2, przeplyw;
} m = {
    /* A: body JS90-1,5-NI (1 l and 0.01 l values, impulse constant 50.000 in BCD, impulse value),
       factory no. (BCD), dT 50 mK, flow 3000 l/h, kWh, TypII 17, start threshold 4.5 l/h, jumper set */
    .a = { 390645, 3906, 0x50000, 7813, 0x12345678, 50, 3000, 0, 17, 2048, 1 },
    .b1 = { 0x100, 0, 0, 0, 10, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0 },
    /* B2: 3.00 K, 42 h, user no. low word, addresses, 2400 E, network no. 1, archive times,
       pulse output 0, user no. high word */
    .b2 = { 300, 42, 0x5678, 0, 0, 0, 0, 6, 1, 0, 1, 1, 60, 1440, 0, 0x1234 },
    .chlodProg = 5,
    .archIle = { 1200, 400, 120, 16 },
    .reg = { 1000, 1000, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0 },
    .wersjaC = 2, .wersjaR = 0x10, .autoLatoZima = 1,
    .mbusSiec = 1, .mbusId = 0x12345678, .mbusWersja = 3, .mbusKonf = 61,
    .nrFabrProdukcyjny = 0x12345678, .czasPracy = 8760, .czasPrzekrDoba = 7, .czasPrzekrRok = 312,
    .cewka1 = 512, .cewka2 = 509,
};

/* Archive geometry of a version 2 meter: page size, pages, record size, records per page. */
#define ARCH_STRONA 256
#define ARCH_STRON 400
#define ARCH_REKORD 32
static const int archMaks[4] = { 3200, 3200, 240, 24 };

static int wynik(int kod)
{
    ostatniBlad = kod;
    return kod;
}

/* Length of a pinned int[]/byte[] from the array header before its data, at most `nominal`. */
static size_t dlugosc(const void *p, size_t nominal)
{
    const uintptr_t *h = p;
    if (p && h[-2] == 0 && h[-1] > 0 && h[-1] < nominal)
        return h[-1];
    return nominal;
}

static int drukowalny(unsigned char c)
{
    return c >= 0x20 && c < 0x7f;
}

/* A 16-byte block that carries on a text: printable bytes, then only zeros to its end. */
static int blokTekstu(const unsigned char *b)
{
    int k = 0;
    while (k < 16 && drukowalny(b[k]))
        k++;
    if (k == 0)
        return 0;
    while (k < 16 && b[k] == 0)
        k++;
    return k == 16;
}

/* Copies a char[] path (see top) into out, backslashes made '/'; granica is where a later block starts. */
static void tekst(const char *p, const char *granica, char *out, size_t rozmiar)
{
    size_t i = 0;
    const unsigned char *u = (const unsigned char *)p;
    if (p)
        while (i + 1 < rozmiar && drukowalny(u[i])) {
            out[i] = u[i] == '\\' ? '/' : (char)u[i];
            i++;
            if (i % 16 == 0 && ((granica && p + i >= granica) || !blokTekstu(u + i)))
                break;
        }
    out[i] = 0;
}

static void utworzKatalogi(const char *sciezka)
{
    char k[512];
    snprintf(k, sizeof k, "%s", sciezka);
    for (char *s = strchr(k + 1, '/'); s; s = strchr(s + 1, '/')) {
        *s = 0;
        mkdir(k, 0777);
        *s = '/';
    }
}

/* The meter answers on its own network number. */
static int odpowiada(unsigned bajty)
{
    if (!polaczenie.ustawiony || polaczenie.kanal != m.b2[8])
        return 0;
    polaczenie.odebrane += 8 + bajty;
    m.rozmowa = 1;
    return 1;
}

static int bcd(int dziesietnie)
{
    int w = 0;
    for (int s = 0; dziesietnie > 0 && s < 32; s += 4, dziesietnie /= 10)
        w |= (dziesietnie % 10) << s;
    return w;
}

/* Addressing by factory number instead of the channel (decimal, as typed; A[4] holds it in BCD). */
static int odpowiadaFabryczny(int nrFabr)
{
    if (!polaczenie.ustawiony || nrFabr < 0 || bcd(nrFabr) != m.a[4])
        return 0;
    polaczenie.odebrane += 12;
    m.rozmowa = 1;
    return 1;
}

static int typIIpoprawny(int t)
{
    return t == 17 || t == 18 || t == 33 || t == 34;
}

/* ---- connection, library ---- */

int libElfPortSet(int iPort, int iSpeed, char cParity, int iWakeUp, int iChannel, int iSzyfrowanie, int iElroTec, int timeout)
{
    if (iSpeed < 300 || iSpeed > 9600 || !strchr("ENO", cParity) || cParity == 0)
        return wynik(ELF_PARAMETR);
    polaczenie.ustawiony = 1;
    polaczenie.tcp = 0;
    polaczenie.port = iPort;
    polaczenie.predkosc = iSpeed;
    polaczenie.parzystosc = cParity;
    polaczenie.kanal = iChannel;
    polaczenie.odebrane = 0;
    return wynik(ELF_OK);
}

int libElfTcpipSet(const char *adresIP, int iChannel, int iSzyfrowanie, int iWakeUp, int iElroTec, int timeout)
{
    tekst(adresIP, NULL, polaczenie.adres, sizeof polaczenie.adres);
    if (!strchr(polaczenie.adres, ':'))
        return wynik(ELF_PARAMETR);
    polaczenie.ustawiony = 1;
    polaczenie.tcp = 1;
    polaczenie.kanal = iChannel;
    polaczenie.odebrane = 0;
    return wynik(ELF_OK);
}

const char *libElfGetVersionLibrary(void)
{
    return wersjaBiblioteki;
}

const char *libElfGetLastError(char **out)
{
    volatile char znacznik = 0;
    uintptr_t tu = (uintptr_t)&znacznik, o = (uintptr_t)out;
    snprintf(bufBledu, sizeof bufBledu, "%s", bledy[ostatniBlad]);
    /* An `out string` slot lies in the calling wrapper's frame just above this one and holds NULL. */
    if (o > tu && o < tu + 16384 && (o & 7) == 0 && *out == NULL)
        *out = strdup(bufBledu);
    return bufBledu;
}

void libElfGetLastVersionElf(unsigned char *total, unsigned char *rest)
{
    *total = m.rozmowa ? m.wersjaC : 0;
    *rest = m.rozmowa ? m.wersjaR : 0;
}

int libElfGetRecvByteCount(int *liczba)
{
    if (!liczba)
        return wynik(ELF_PARAMETR);
    liczba[0] = (int)polaczenie.odebrane;
    return wynik(ELF_OK);
}

/* ---- segments ---- */

static void adresyArchiwow(void)
{
    int adres = 0x400;
    for (int c = 0; c < 4; c++) {
        m.b2[3 + c] = adres;
        adres += (m.archIle[c] * ARCH_REKORD + ARCH_STRONA - 1) / ARCH_STRONA * ARCH_STRONA;
    }
}

int libElfSegmentRecv(int *a, int *b1, int *b2, int *b3)
{
    if (!odpowiada(128))
        return wynik(ELF_BRAK_ODPOWIEDZI);
    if (a)
        memcpy(a, m.a, dlugosc(a, 11) * sizeof(int));
    if (b1)
        memcpy(b1, m.b1, dlugosc(b1, 64) * sizeof(int));
    if (b2) {
        adresyArchiwow();
        memcpy(b2, m.b2, dlugosc(b2, 23) * sizeof(int));
    }
    if (b3) {
        int w[4] = { m.a[8], m.chlodAktywny, m.chlodProg, 0 };
        memcpy(b3, w, dlugosc(b3, 4) * sizeof(int));
    }
    return wynik(ELF_OK);
}

static int b2Poprawny(const int *b2)
{
    return b2[8] >= 0 && b2[8] <= 250 && b2[9] >= 0 && b2[9] <= 23 && b2[10] >= 1 && b2[10] <= 28 &&
           b2[11] >= 1 && b2[11] <= 12 && b2[12] >= 15 && b2[12] <= 1440 && b2[13] >= 60 && b2[13] <= 1440 &&
           b2[14] >= 0 && b2[14] <= 10;
}

int libElfSegmentSend(const int *a, const int *b1, const int *b2, const int *b3)
{
    if ((a && dlugosc(a, 11) < 10) || (b2 && dlugosc(b2, 23) < 16) || (b3 && dlugosc(b3, 4) < 3))
        return wynik(ELF_PARAMETR);
    if ((a && (!typIIpoprawny(a[8]) || a[7] < 0 || a[7] > 2)) || (b2 && !b2Poprawny(b2)) ||
        (b3 && (!typIIpoprawny(b3[0]) || b3[2] < 0)))
        return wynik(ELF_PARAMETR);
    if (!odpowiada(8))
        return wynik(ELF_BRAK_ODPOWIEDZI);
    if (a) {
        memcpy(m.a, a, 9 * sizeof(int));
        if (a[9] > 0)
            m.a[9] = a[9];
    }
    if (b1)
        memcpy(m.b1, b1, dlugosc(b1, 64) * sizeof(int));
    if (b2) {
        memcpy(m.b2, b2, 3 * sizeof(int));
        memcpy(m.b2 + 7, b2 + 7, 9 * sizeof(int));
    }
    if (b3) {
        m.a[8] = b3[0];
        m.chlodAktywny = b3[1] != 0;
        m.chlodProg = b3[2];
    }
    return wynik(ELF_OK);
}

/* Installation place: TypII, heat unit and dT insensitivity, which need no jumper. */
int libElfSegmentASend(const int *a)
{
    if (!a || dlugosc(a, 11) < 9 || !typIIpoprawny(a[8]) || a[7] < 0 || a[7] > 2 || a[5] < 0 || a[5] > 3000)
        return wynik(ELF_PARAMETR);
    if (!odpowiada(8))
        return wynik(ELF_BRAK_ODPOWIEDZI);
    m.a[5] = a[5];
    m.a[7] = a[7];
    m.a[8] = a[8];
    return wynik(ELF_OK);
}

int libElfArchiveConfigurationRecv(int *k, unsigned char *wersja)
{
    if (!k)
        return wynik(ELF_PARAMETR);
    if (!odpowiada(46))
        return wynik(ELF_BRAK_ODPOWIEDZI);
    int w[23] = { 0 };
    for (int c = 0; c < 4; c++) {
        w[c] = m.archIle[c];
        w[4 + c] = ARCH_STRONA / ARCH_REKORD;
        w[19 + c] = ARCH_REKORD;
    }
    w[8] = archMaks[0];
    w[14] = archMaks[1];
    w[15] = archMaks[2];
    w[16] = archMaks[3];
    memcpy(w + 9, m.b2 + 9, 5 * sizeof(int));
    w[17] = ARCH_STRONA;
    w[18] = ARCH_STRON;
    memcpy(k, w, dlugosc(k, 23) * sizeof(int));
    if (wersja)
        wersja[0] = m.wersjaC;
    return wynik(ELF_OK);
}

int libElfArchiveConfigurationSend(const int *k)
{
    int strony = 0, b2[23];
    if (!k || dlugosc(k, 23) < 14)
        return wynik(ELF_PARAMETR);
    for (int c = 0; c < 4; c++) {
        if (k[c] < 0 || k[c] > archMaks[c])
            return wynik(ELF_PARAMETR);
        strony += (k[c] * ARCH_REKORD + ARCH_STRONA - 1) / ARCH_STRONA;
    }
    memcpy(b2, m.b2, sizeof b2);
    memcpy(b2 + 9, k + 9, 5 * sizeof(int));
    if (strony > ARCH_STRON || !b2Poprawny(b2))
        return wynik(ELF_PARAMETR);
    if (!odpowiada(8))
        return wynik(ELF_BRAK_ODPOWIEDZI);
    memcpy(m.archIle, k, sizeof m.archIle);
    memcpy(m.b2, b2, sizeof b2);
    return wynik(ELF_OK);
}

/* ---- version, numbers ---- */

int libElfVersionNrRecv(unsigned char *calkowita, unsigned char *reszta)
{
    if (!calkowita || !reszta)
        return wynik(ELF_PARAMETR);
    if (!odpowiada(2))
        return wynik(ELF_BRAK_ODPOWIEDZI);
    calkowita[0] = m.wersjaC;
    reszta[0] = m.wersjaR;
    return wynik(ELF_OK);
}

int libElfNetworkNrRecv(int nrFabr, unsigned char *nrSiec)
{
    if (!nrSiec)
        return wynik(ELF_PARAMETR);
    if (!odpowiadaFabryczny(nrFabr))
        return wynik(ELF_BRAK_ODPOWIEDZI);
    nrSiec[0] = (unsigned char)m.b2[8];
    return wynik(ELF_OK);
}

int libElfNetworkNrSend(int nrFabr, unsigned char nrSiec)
{
    if (nrSiec > 250)
        return wynik(ELF_PARAMETR);
    if (!odpowiadaFabryczny(nrFabr))
        return wynik(ELF_BRAK_ODPOWIEDZI);
    m.b2[8] = nrSiec;
    return wynik(ELF_OK);
}

/* The customer number is the user number of B2 ([2] low word, [15] high word), least significant byte first. */
int libElfClientNrRecv(int nrFabr, unsigned char *nr)
{
    unsigned n = (unsigned)(m.b2[2] & 0xFFFF) | ((unsigned)m.b2[15] << 16);
    if (!nr || dlugosc(nr, 5) < 5)
        return wynik(ELF_PARAMETR);
    if (!odpowiadaFabryczny(nrFabr))
        return wynik(ELF_BRAK_ODPOWIEDZI);
    for (int i = 0; i < 4; i++)
        nr[i] = (unsigned char)(n >> (8 * i));
    nr[4] = (unsigned char)m.b2[8];
    return wynik(ELF_OK);
}

int libElfClientNrSend(int nrFabr, const unsigned char *nr)
{
    if (!nr || dlugosc(nr, 5) < 4)
        return wynik(ELF_PARAMETR);
    if (!odpowiadaFabryczny(nrFabr))
        return wynik(ELF_BRAK_ODPOWIEDZI);
    m.b2[2] = nr[0] | nr[1] << 8;
    m.b2[15] = nr[2] | nr[3] << 8;
    return wynik(ELF_OK);
}

int libElfSerialNrRestore(void)
{
    if (!odpowiada(2))
        return wynik(ELF_BRAK_ODPOWIEDZI);
    m.a[4] = m.nrFabrProdukcyjny;
    return wynik(ELF_OK);
}

int libElfMbusInterfaceRecv(unsigned char *wersja, unsigned char *nrSiec, unsigned char *konf, int *nrId)
{
    if (!odpowiada(8))
        return wynik(ELF_BRAK_ODPOWIEDZI);
    *wersja = (unsigned char)m.mbusWersja;
    *nrSiec = (unsigned char)m.mbusSiec;
    *konf = (unsigned char)m.mbusKonf;
    *nrId = m.mbusId;
    return wynik(ELF_OK);
}

int libElfMbusInterfaceSend(unsigned char nrSiec, int nrId, unsigned char wersja, unsigned char konf)
{
    if (nrSiec < 1 || nrSiec > 252 || wersja != m.mbusWersja)
        return wynik(ELF_PARAMETR);
    if (!odpowiada(2))
        return wynik(ELF_BRAK_ODPOWIEDZI);
    m.mbusSiec = nrSiec;
    m.mbusId = nrId;
    m.mbusKonf = konf;
    return wynik(ELF_OK);
}

/* ---- clock ---- */

static time_t zegar(void)
{
    time_t t = time(NULL);
    if (!m.zegarUstawiony) {
        struct tm l;
        localtime_r(&t, &l);
        m.zegarPrzesuniecie = (long)(timegm(&l) - t);
        m.zegarUstawiony = 1;
    }
    return t + m.zegarPrzesuniecie;
}

int libElfDateTimeRecv(int *czas)
{
    struct tm z;
    time_t t = zegar();
    if (!czas)
        return wynik(ELF_PARAMETR);
    if (!odpowiada(6))
        return wynik(ELF_BRAK_ODPOWIEDZI);
    gmtime_r(&t, &z);
    int w[6] = { z.tm_year + 1900, z.tm_mon + 1, z.tm_mday, z.tm_wday, z.tm_hour, z.tm_min };
    memcpy(czas, w, dlugosc(czas, 6) * sizeof(int));
    return wynik(ELF_OK);
}

int libElfDateTimeSend(const int *czas)
{
    struct tm z = { 0 };
    if (!czas || dlugosc(czas, 6) < 6 || czas[0] < 2000 || czas[0] > 2099 || czas[1] < 1 || czas[1] > 12 ||
        czas[2] < 1 || czas[2] > 31 || czas[4] < 0 || czas[4] > 23 || czas[5] < 0 || czas[5] > 59)
        return wynik(ELF_PARAMETR);
    if (!odpowiada(2))
        return wynik(ELF_BRAK_ODPOWIEDZI);
    z.tm_year = czas[0] - 1900;
    z.tm_mon = czas[1] - 1;
    z.tm_mday = czas[2];
    z.tm_hour = czas[4];
    z.tm_min = czas[5];
    zegar();
    m.zegarPrzesuniecie = (long)(timegm(&z) - time(NULL));
    return wynik(ELF_OK);
}

int libElfTimeSendAutoSetSummerWinter(unsigned char stan)
{
    if (stan > 1)
        return wynik(ELF_PARAMETR);
    if (!odpowiada(2))
        return wynik(ELF_BRAK_ODPOWIEDZI);
    m.autoLatoZima = stan;
    return wynik(ELF_OK);
}

int libElfTimeRecvAutoSetSummerWinter(unsigned char *stan)
{
    if (!stan)
        return wynik(ELF_PARAMETR);
    if (!odpowiada(1))
        return wynik(ELF_BRAK_ODPOWIEDZI);
    stan[0] = m.autoLatoZima;
    return wynik(ELF_OK);
}

/* ---- calibration ---- */

static int zapiszLiczby(const char *plik, const int *t, int n)
{
    char sciezka[512];
    FILE *f;
    tekst(plik, NULL, sciezka, sizeof sciezka);
    utworzKatalogi(sciezka);
    if (!sciezka[0] || !(f = fopen(sciezka, "w")))
        return ELF_PLIK_ZAPIS;
    for (int i = 0; i < n; i++)
        fprintf(f, "%d\n", t[i]);
    return fclose(f) == 0 ? ELF_OK : ELF_PLIK_ZAPIS;
}

/* Reads exactly n integers, one a line; 5 unreadable, 6 too few, 7 too many. */
static int wczytajLiczby(const char *plik, int *t, int n)
{
    char sciezka[512];
    int i = 0, v, kod;
    FILE *f;
    tekst(plik, NULL, sciezka, sizeof sciezka);
    if (!sciezka[0] || !(f = fopen(sciezka, "r")))
        return ELF_PLIK_ODCZYT;
    while (i <= n && fscanf(f, "%d", &v) == 1)
        if (i++ < n)
            t[i - 1] = v;
    kod = !feof(f) && i <= n ? ELF_PLIK_ODCZYT : i < n ? ELF_PLIK_KROTKI : i > n ? ELF_PLIK_DLUGI : ELF_OK;
    fclose(f);
    return kod;
}

int libElfCalibRecv(const char *plik)
{
    if (!odpowiada(KAL_ROZMIAR * 2))
        return wynik(ELF_BRAK_ODPOWIEDZI);
    return wynik(zapiszLiczby(plik, m.kal, KAL_ROZMIAR));
}

int libElfCalibSend(const char *plik)
{
    int t[KAL_ROZMIAR], kod = wczytajLiczby(plik, t, KAL_ROZMIAR);
    if (kod != ELF_OK)
        return wynik(kod);
    if (!odpowiada(2))
        return wynik(ELF_BRAK_ODPOWIEDZI);
    memcpy(m.kal, t, sizeof t);
    return wynik(ELF_OK);
}

int libElfCalibRecvTab(int *tab, short *rozmiar)
{
    if (!tab)
        return wynik(ELF_PARAMETR);
    if (!odpowiada(KAL_ROZMIAR * 2))
        return wynik(ELF_BRAK_ODPOWIEDZI);
    *rozmiar = (short)dlugosc(tab, KAL_ROZMIAR);
    memcpy(tab, m.kal, *rozmiar * sizeof(int));
    return wynik(ELF_OK);
}

/* Standard table n of a body type (PrzeplywTab in korpusy.xml): a correction falling with the flow. */
int libElfCalibSendTab(int n)
{
    if (n < 0 || n > 99)
        return wynik(ELF_PARAMETR);
    if (!odpowiada(2))
        return wynik(ELF_BRAK_ODPOWIEDZI);
    for (int i = 0; i < KAL_ROZMIAR; i++)
        m.kal[i] = 1000 + (n + 1) * 10 * (KAL_ROZMIAR - i) / KAL_ROZMIAR;
    return wynik(ELF_OK);
}

/* ---- regulation, test modes ---- */

int libElfRegSegmentRecv(const char *plik)
{
    if (!odpowiada(REG_ROZMIAR * 2))
        return wynik(ELF_BRAK_ODPOWIEDZI);
    return wynik(zapiszLiczby(plik, m.reg, REG_ROZMIAR));
}

int libElfRegSegmentSend(const char *plik)
{
    int t[REG_ROZMIAR], kod = wczytajLiczby(plik, t, REG_ROZMIAR);
    if (kod != ELF_OK)
        return wynik(kod == ELF_PLIK_ODCZYT ? kod : ELF_PARAMETR);
    if (!odpowiada(2))
        return wynik(ELF_BRAK_ODPOWIEDZI);
    memcpy(m.reg, t, sizeof t);
    return wynik(ELF_OK);
}

int libElfRegStart(void)
{
    if (!odpowiada(1))
        return wynik(ELF_BRAK_ODPOWIEDZI);
    m.trybRegulacji = 1;
    return wynik(ELF_OK);
}

int libElfRegStop(void)
{
    if (!odpowiada(1))
        return wynik(ELF_BRAK_ODPOWIEDZI);
    if (!m.trybRegulacji)
        return wynik(ELF_TRYB);
    m.trybRegulacji = 0;
    return wynik(ELF_OK);
}

int libElfRegTempAverStart(void)
{
    if (!odpowiada(1))
        return wynik(ELF_BRAK_ODPOWIEDZI);
    m.regUsrednianie = 1;
    return wynik(ELF_OK);
}

/* Averaged converter readings of supply and return, scaled by the regulation coefficients. */
int libElfRegTempAverRead(int *zasilanie, int *powrot)
{
    if (!zasilanie || !powrot)
        return -wynik(ELF_PARAMETR);
    if (!odpowiada(4))
        return -wynik(ELF_BRAK_ODPOWIEDZI);
    if (!m.regUsrednianie) {
        zasilanie[0] = powrot[0] = 0;
        return wynik(ELF_POMIAR_NIEGOTOWY);
    }
    zasilanie[0] = 4120 * m.reg[0] / 1000;
    powrot[0] = 3650 * m.reg[1] / 1000;
    return wynik(ELF_OK);
}

int libElfTestCieplo(void)
{
    if (!odpowiada(1))
        return wynik(ELF_BRAK_ODPOWIEDZI);
    m.trybTestCiepla = 1;
    return wynik(ELF_OK);
}

int libElfTestCieploZobjetoscia(unsigned char objetosc, unsigned char cykle)
{
    if (objetosc < 1 || cykle < 1)
        return wynik(ELF_PARAMETR);
    if (!odpowiada(1))
        return wynik(ELF_BRAK_ODPOWIEDZI);
    m.trybTestCiepla = 2;
    m.testObjetosc = objetosc;
    m.testCykle = cykle;
    return wynik(ELF_OK);
}

/* Storage mode until the activation time; 255 as a version byte accepts any meter version. */
int libElfSleepMode(int czasAktywacji, unsigned char wersjaC, unsigned char wersjaR)
{
    if (czasAktywacji < 0 || (wersjaC != 255 && wersjaC != m.wersjaC) || (wersjaR != 255 && wersjaR != m.wersjaR))
        return wynik(ELF_PARAMETR);
    if (!odpowiada(1))
        return wynik(ELF_BRAK_ODPOWIEDZI);
    m.usypianie = czasAktywacji;
    return wynik(ELF_OK);
}

/* ---- counters ---- */

int libElfWorkTimeZeroSend(void)
{
    if (!odpowiada(1))
        return wynik(ELF_BRAK_ODPOWIEDZI);
    m.czasPracy = m.czasPrzekrDoba = m.czasPrzekrRok = 0;
    return wynik(ELF_OK);
}

int libElfQpOverflowTimeRecv(int *czas)
{
    if (!czas)
        return wynik(ELF_PARAMETR);
    if (!odpowiada(4))
        return wynik(ELF_BRAK_ODPOWIEDZI);
    int w[2] = { m.czasPrzekrDoba, m.czasPrzekrRok };
    memcpy(czas, w, dlugosc(czas, 2) * sizeof(int));
    return wynik(ELF_OK);
}

int libElfCoilTest(int *wyniki)
{
    if (!wyniki)
        return wynik(ELF_PARAMETR);
    if (!odpowiada(8))
        return wynik(ELF_BRAK_ODPOWIEDZI);
    int w[4] = { m.cewka1, m.cewka2, m.przeplyw, 0 };
    memcpy(wyniki, w, dlugosc(wyniki, 4) * sizeof(int));
    return wynik(ELF_OK);
}

/* CRC-16 (Modbus) of the meter's segments and calibration table. */
int libElfGetCRC(unsigned short *crc)
{
    const unsigned char *bloki[] = { (void *)m.a, (void *)m.b1, (void *)m.b2, (void *)m.kal };
    size_t dl[] = { sizeof m.a, sizeof m.b1, sizeof m.b2, sizeof m.kal };
    unsigned w = 0xFFFF;
    if (!odpowiada(2))
        return wynik(ELF_BRAK_ODPOWIEDZI);
    for (int b = 0; b < 4; b++)
        for (size_t i = 0; i < dl[b]; i++) {
            w ^= bloki[b][i];
            for (int k = 0; k < 8; k++)
                w = w & 1 ? (w >> 1) ^ 0xA001 : w >> 1;
        }
    *crc = (unsigned short)w;
    return wynik(ELF_OK);
}

/* Slots: 0 heat energy, 1 main volume, 2-4 .. 11-13 extra volumes 1-4 (fraction, low 9 digits, high),
   14 cooling volume, 15 cooling energy; -1 skips. Returns 0, or the mask of fields not written. */
int libElfStartValueSend(const int *v)
{
    static const int pierwszy[8] = { 0, 1, 2, 5, 8, 11, 14, 15 }, ile[8] = { 1, 1, 3, 3, 3, 3, 1, 1 };
    int zadane = 0, odrzucone = 0;
    if (!v || dlugosc(v, 16) < 16)
        return wynik(ELF_PARAMETR);
    for (int p = 0; p < 8; p++) {
        int uzyte = 0, zle = 0;
        for (int k = pierwszy[p]; k < pierwszy[p] + ile[p]; k++) {
            uzyte |= v[k] != -1;
            zle |= v[k] < 0 || (ile[p] == 3 && v[k] > 999999999);
        }
        if (uzyte) {
            zadane |= 1 << p;
            odrzucone |= zle << p;
        }
    }
    if (!zadane)
        return wynik(ELF_OK);
    if (!odpowiada(2)) {
        ostatniBlad = ELF_BRAK_ODPOWIEDZI;
        return zadane;
    }
    for (int p = 0; p < 8; p++)
        if ((zadane & ~odrzucone) >> p & 1)
            memcpy(m.wartPocz + pierwszy[p], v + pierwszy[p], ile[p] * sizeof(int));
    ostatniBlad = odrzucone ? ELF_PARAMETR : ELF_OK;
    return odrzucone;
}

/* ---- report ---- */

/* Text of <znacznik> inside xml[od..do), trimmed, or "". */
static void pole(const char *od, const char *do_, const char *znacznik, char *out, size_t rozmiar)
{
    char otw[48];
    const char *p;
    size_t n;
    snprintf(otw, sizeof otw, "<%s>", znacznik);
    out[0] = 0;
    p = strstr(od, otw);
    if (!p || p >= do_)
        return;
    p += strlen(otw);
    while (*p == ' ' || *p == '\n' || *p == '\r' || *p == '\t')
        p++;
    for (n = 0; p[n] && p[n] != '<' && n + 1 < rozmiar; n++)
        out[n] = p[n];
    while (n > 0 && (out[n - 1] == ' ' || out[n - 1] == '\n' || out[n - 1] == '\r'))
        n--;
    out[n] = 0;
}

/* Body type whose 1-litre value and impulse constant match segment A. */
static void nazwaKorpusu(const char *plik, const char *granica, char *nazwa, size_t rozmiar)
{
    char sciezka[512], w[64], *xml;
    long dl;
    FILE *f;
    snprintf(nazwa, rozmiar, "nieznany");
    tekst(plik, granica, sciezka, sizeof sciezka);
    if (!(f = fopen(sciezka, "rb")))
        return;
    fseek(f, 0, SEEK_END);
    dl = ftell(f);
    rewind(f);
    xml = calloc(1, dl + 1);
    if (xml && fread(xml, 1, dl, f) == (size_t)dl)
        for (char *p = strstr(xml, "<TypKorpusu>"); p; p = strstr(p + 1, "<TypKorpusu>")) {
            char *k = strstr(p, "</TypKorpusu>");
            if (!k)
                break;
            pole(p, k, "Wartosc1Litr", w, sizeof w);
            if (atoi(w) != m.a[0])
                continue;
            pole(p, k, "StalaImp", w, sizeof w);
            for (char *c = w; *c; c++)
                if (*c == ',')
                    *c = '.';
            char stala[16];
            snprintf(stala, sizeof stala, "%x", m.a[2]);
            if (w[0] && (int)(atof(w) * 1000 + 0.5) == atoi(stala)) {
                pole(p, k, "TypNazwa", nazwa, rozmiar);
                break;
            }
        }
    free(xml);
    fclose(f);
}

int libElfRaport(const char *plik, const char *plikKorpusy)
{
    char sciezka[512], korpus[128];
    time_t t;
    struct tm z;
    FILE *f;
    if (!odpowiada(256))
        return wynik(ELF_BRAK_ODPOWIEDZI);
    tekst(plik, plikKorpusy && plikKorpusy < plik ? NULL : plikKorpusy, sciezka, sizeof sciezka);
    nazwaKorpusu(plikKorpusy, plik > plikKorpusy ? plik : NULL, korpus, sizeof korpus);
    utworzKatalogi(sciezka);
    if (!sciezka[0] || !(f = fopen(sciezka, "a")))
        return wynik(ELF_PLIK_ZAPIS);
    t = zegar();
    gmtime_r(&t, &z);
    fprintf(f, "Raport licznika %04d-%02d-%02d %02d:%02d\n", z.tm_year + 1900, z.tm_mon + 1, z.tm_mday, z.tm_hour, z.tm_min);
    fprintf(f, "Nr fabryczny: %08x\nWersja: %x.%02x\nKorpus: %s\n", m.a[4], m.wersjaC, m.wersjaR, korpus);
    fprintf(f, "Segment A:");
    for (int i = 0; i < 11; i++)
        fprintf(f, " %d", m.a[i]);
    fprintf(f, "\nNr sieciowy: %d\nNr klienta: %04x%04x\nWyjscie impulsowe: %d\n", m.b2[8], m.b2[15] & 0xFFFF, m.b2[2] & 0xFFFF, m.b2[14]);
    fprintf(f, "Archiwa:");
    for (int c = 0; c < 4; c++)
        fprintf(f, " %d", m.archIle[c]);
    fprintf(f, "\nWartosci poczatkowe:");
    for (int i = 0; i < 16; i++)
        fprintf(f, " %d", m.wartPocz[i]);
    fprintf(f, "\nCzas pracy: %d h\nCzas przekroczenia przeplywu: doba %d min, rok %d min\n", m.czasPracy, m.czasPrzekrDoba, m.czasPrzekrRok);
    fprintf(f, "Tryb testu ciepla: %d (objetosc %d, cykle %d)\nTryb magazynowania: %d\n\n", m.trybTestCiepla, m.testObjetosc, m.testCykle, m.usypianie);
    return wynik(fclose(f) == 0 ? ELF_OK : ELF_PLIK_ZAPIS);
}
