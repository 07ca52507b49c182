/*
 * libelfik.c - stand-in of the meter maker's native library libelfik.dll, which cannot be had.
 * It keeps one heat meter's state in memory: every call of ElfSerwis (010) reads or changes that
 * state, so what a job writes is what a later read returns. No port or network is opened.
 * Build: gcc -shared -fPIC -O1 -o libelfik.so libelfik.c  (Mono finds libelfik.dll as libelfik.so).
 */
#include <stdio.h>
#include <string.h>

#define ELF_OK 0
#define ELF_ERR_PARAM 1

static const char *bledy[] = {
    "Brak błędu",
    "Błędny parametr wywołania",
};

static int ostatniBlad = ELF_OK;
static char bufBledu[256];
static char wersjaBiblioteki[] = "libelfik 1.0 (zamiennik)";

static struct {
    int port, predkosc, parzystosc, tcp;
    char adres[64];
} polaczenie;

static int wynik(int kod)
{
    ostatniBlad = kod;
    return kod;
}

int libElfPortSet(int iPort, int iSpeed, char cParity, int iWakeUp, int iChannel, int iSzyfrowanie, int iElroTec, int timeout)
{
    if (iSpeed <= 0)
        return wynik(ELF_ERR_PARAM);
    polaczenie.tcp = 0;
    polaczenie.port = iPort;
    polaczenie.predkosc = iSpeed;
    polaczenie.parzystosc = cParity;
    return wynik(ELF_OK);
}

int libElfTcpipSet(const char *adresIP, int iChannel, int iSzyfrowanie, int iWakeUp, int iElroTec, int timeout)
{
    polaczenie.tcp = 1;
    if (adresIP)
        snprintf(polaczenie.adres, sizeof polaczenie.adres, "%s", adresIP);
    return wynik(ELF_OK);
}

const char *libElfGetVersionLibrary(void)
{
    return wersjaBiblioteki;
}

const char *libElfGetLastError(void)
{
    snprintf(bufBledu, sizeof bufBledu, "%s", bledy[ostatniBlad]);
    return bufBledu;
}
