using System;
using System.Runtime.InteropServices;


namespace DraviRix.Measurements
{
    /// <summary>
    /// P/Invoke bindings to MTCSApi.dll. The DLL has to be found on the native search path when the
    /// first call is made, and the default calling convention of DllImport is used.
    /// </summary>
    public class MTCSApi
    {        
        //  MTCSInitSystem Initialisierung des GerÃ¤tes
        //  in                  cTyp  : Kommunikationsart  1=TCP/IP 2=USB
        //  in     iVendorID  : vendor ID (nur bei USB sonst 0)
        //  in     iProductID : product ID (nur bei USB sonst 0)
        //  out                 int : mit welchen DLL-EintrÃ¤gen kann gearbeitet 
        //                    werden
        //  Bit 0   : MTCSReadVersion
        //  Bit 1   : MTCSGetADCAVR2
        //  Bit 2
        //  Bit 3
        [DllImport("MTCSApi.dll")]
        public static extern int MTCSInitSystem(byte cTyp, int iVendorID, int iProductID);
    
        // MTCSSetShift  Programmieren des Summenverschiebungsregisters
        // in     iIndex    : interne lfd. Nummer beginnend bei 0
        // in       iShift  : LÃ¤nge des zu verarbeitenden Datenblocks in Byte
        //  out     int  : Returnwert
        [DllImport("MTCSApi.dll")]
        public static extern int MTCSSetShift(int iIndex, uint iShift);

        // MTCSCloseDevice gibt die Geraetedaten ohne Abfrage frei
        // out     int  : Returnwert
        [DllImport("MTCSApi.dll")]
        public static extern int MTCSCloseDevice();

        // MTCSDllGetVersion Liest die Versionsnummer des API-Bausteins
        // out     byte* : BufferzeigervariableBufferzeiger
        // wenn der Buffer groÃŸ genug ist (MAX_BUFFER), dann steht in der 
        // ersten Zelle nach dem Aufruf ein String Ã¼ber den Versionsnummer
        [DllImport("MTCSApi.dll")]
        public static extern void MTCSDllGetVersion(ref sbyte cBuf);

        // MTCSReadVersion Liest die Versionsnummer des Controllers
        //      out     int             : Returnwert
        [DllImport("MTCSApi.dll")]
        public static extern int MTCSReadVersion(ref sbyte cBuf);
        
        // MTCSGetADCAVR2
        //  Im AVR2-Modul auf den DSL-Kanal durchschalten, lesen,
        //  Modul zurÃ¼ckschalten
        //  in                iIndex    : interne lfd. Nummer beginnend bei 0
        //      out     usBuf     : Buffer mit MeÃŸwerten
        //  in                iCounts   : Anzahl der ADC-Samples
        //      out     int             : Returnwert 
        [DllImport("MTCSApi.dll")]
        public static extern int MTCSGetADCAVR2(int iIndex, ref ushort usBuf, int iCounts);
        
        // MTCSGetADCSummen
        //  Summenverschiebungsregister lesen
        //  in                iIndex    : interne lfd. Nummer beginnend bei 0
        //      out       usBuf   : Buffer mit MeÃŸwerten
        //  in                iCounts   : Anzahl der Summendaten
        //      out       int     : Returnwert
        [DllImport("MTCSApi.dll")]
        public static extern int MTCSGetADCSummen(int iIndex, ref ushort usBuf, int iCounts);

        // MTCSSetParameter
        // Tastimpuls mit Mehrfach-ADC abarbeiten - hier: Anzahl der 
        // Wandlungen und Mittelungszeitraum festlegen
        //  in                iIndex    : interne lfd. Nummer beginnend bei 0
        //  in       iAmpl     : lfd. Nummer im Parameterfeld fÃ¼r Ampl
        //  in       iTol      : lfd. Nummer im Parameterfeld fÃ¼r Toleranz
        //      out       int     : Returnwert
        [DllImport("MTCSApi.dll")]
        public static extern int MTCSSetParameter(int iIndex, int iAmpl, int iTol);       
    }
}
