/*
 * A plain record pairing ID and PID with an ELDANORPrograms value.
 */
namespace ELDANOR.Common
{
    public class ProcessInstance
    {
        public int ID;
        public int PID;
        public ELDANORPrograms ELDANORProgram;
    }
}
