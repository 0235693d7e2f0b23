/*
 * Exception type that carries only a message, for serial communication failures.
 */
namespace NorreRen {
    using System;
    public class SerialCommunicationException : Exception {
        public SerialCommunicationException(string e) : base(e) {
        }
    }
}
