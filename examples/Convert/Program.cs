/*
 * Runs one conversion from the three command-line arguments and prints its status.
 */
using System;
using CydaRex;

int status = new TalveviaIdReader().ConvertInDesignFile(args[0], args[1], args[2]);
Console.WriteLine("Status = {0}", status);
