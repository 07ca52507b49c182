/*-----------------------------------------------------------------------------
 * Definicje typów wyliczeniowych (enumeraty)
 * - IndexB3 - indeksy przełączników programowych B3 programu sterownika silnika
 * - TypKomunikacji - rodzaje komunikacji programu za pomocą połączenia COM lub IP
-----------------------------------------------------------------------------*/

namespace ElfSerwis
{
    //----- typ wyliczeniowy IndexB3 -----------------------------------------------
    // Indeksy przełączników programowych B3 programu sterownika silnika
    internal enum IndexB3 { TypII, RejChloduKonf, ProgPomiarChlodu };

    //----- typ wyliczeniowy TypKomunikacji ----------------------------------------
    // Rodzaje komunikacji programu ElfSerWin za pomocą połączenia COM lub IP
    internal enum TypKomunikacji { COM, IP };

}
