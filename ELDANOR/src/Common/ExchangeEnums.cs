namespace ELDANOR.Common
{
    /// <summary>
    /// The values are powers of two, so several roles can be combined bitwise in one int.
    /// </summary>
    public enum ExchangeServerRoleType
    {
        //
        // Summary:
        //     Mailbox role for Exchange 2010.
        Mailbox = 2,
        //
        // Summary:
        //     CAS role for Exchange 2010.
        CAS = 4,
        //
        // Summary:
        //     Unified Message role for Exchange 2010.
        UM = 16,
        //
        // Summary:
        //     Hub role for Exchange 2010.
        HUB = 32,
        //
        // Summary:
        //     Edge role for Exchange 2010.
        Edge = 64,
    }


    /// <summary>
    /// None is -1, which keeps it apart from Exchange_2007 at 0. Because Exchange_2007 is 0, a
    /// default value reads as Exchange_2007, not as None.
    /// </summary>
    public enum ExchangeSetting
    {
        None = -1,
        //Normal exchange
        Exchange_2007 = 0,

        Exchange_2010 = 1,

        Exchange_2010_External_Mail = 2,

        Exchange_2010_Private_Mail = 3,

        Exchange_2010_Remote_Mailbox = 4,



        Exchange_2013 = 5, 

        Exchange_2013_External_Mail = 6, 

        Exchange_2013_Private_Mail = 7, 

        Exchange_2013_Remote_Mailbox = 8, 


        /// <summary>
        /// Exchange_2003 and Office_365 were given numbers after the 2013 block and before 2016, so
        /// numeric order does not follow product order.
        /// </summary>
        Exchange_2003 = 9,  


        Office_365 = 10,

        Exchange_2016 = 11,

        Exchange_2016_External_Mail = 12,

        Exchange_2016_Private_Mail = 13,

        Exchange_2016_Remote_Mailbox = 14,

        Exchange_2019 = 15,

        Exchange_2019_External_Mail = 16,

        Exchange_2019_Private_Mail = 17,

        Exchange_2019_Remote_Mailbox = 18,


    }

}
