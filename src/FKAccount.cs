/*
 * Holds one static account name, shared by the whole process and writable by any code.
 */
using UnityEngine;

public class FKAccount
{
    public static string AccountName = "TestUser";
}
