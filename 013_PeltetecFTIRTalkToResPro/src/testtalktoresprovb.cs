namespace Peltetec.FTIR.TalkToResPro
{
}
