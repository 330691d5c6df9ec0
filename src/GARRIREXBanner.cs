/*
 * Declares a class whose only state is a private integer id field.
 */
using PrilaLio.GameConnect;
using static PrilaLio.GameConnectProt;

public class GARRIREXBanner
{
	private int id;

}
