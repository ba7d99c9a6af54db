// Stand-in for the ERP framework's business-rule exception (DALTATO.Exceptions.CustomException).
using System;

namespace DALTATO.Exceptions
{
    public class CustomException : Exception
    {
        public CustomException(string message) : base(message)
        {
        }
    }
}
