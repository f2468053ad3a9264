/*
 * Serializable record of a ticket pack: its name, ticket count and cost.
 */
using System;
[Serializable]
public class MoreTicket
{
    public string _Name;
    public int _NoOfTicket;
    public float _Cost;
}
