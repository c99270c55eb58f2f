/*
 * Stand-in for the stock-taking scanner libraries IssPos.dll, ePos.dll and ePosnew.dll
 * (SX3500 / SX3700 / SX3700+ handhelds on a serial port), for GarriVio (002) under Mono on Linux.
 * Built as libIssPos.so, libePos.so and libePosnew.so, which Mono finds for the DllImport names.
 *
 * No scanner is attached here. Setting the baud rate, closing the port and every transfer
 * report success (0, "通讯正常返回"); a transfer moves nothing: for a read (R-...) the program
 * then uploads whatever ePos.txt stands in its folder, for a write (W-...) the file it prepared
 * stays where it is. The SX3500 serial-number check (checkSX3500) cannot read a serial number
 * from a device that is not there and answers -3 ("读序列号失败"), so it never passes.
 */

int checkSX3500(int ll_port, int ll_baud)
{
    return -3;
}

int SetBaud(int nPort, int nBaud)
{
    return 0;
}

int EcrComm(int iEcrNo, const char *strCommand, const char *strEcrType, int iSD, int iShopNo)
{
    return 0;
}

int CloseCom(void)
{
    return 0;
}
