/*
 * Connects to the host and port given first, sends each later argument pair, prints each returned
 * array, then stops.
 */
#:project ../src/BRANETEC/cRIO_Schnittstelle/cRIO_Schnittstelle/cRIO_Schnittstelle.csproj
using System.Globalization;

CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
var schnittstelle = new cRIO_Schnittstelle.cRIO_Schnittstelle();
schnittstelle.cRIOStart(args[0], int.Parse(args[1]));
// An unpaired last argument is skipped: with five arguments, only args[2] and args[3] are sent.
for (int i = 2; i + 1 < args.Length; i += 2)
{
    float[] fAI = schnittstelle.cRIOSend(new float[] { float.Parse(args[i]), float.Parse(args[i + 1]) });
    Console.WriteLine(string.Join(" ", fAI));
}
schnittstelle.cRIOStop();
