/*
 * The exception that Configuration throws for an absent key.
 */
using System;

namespace SimuZen.Exceptions {
  public class SMKException : Exception {
    public SMKException(int errorCode, int errorLevel, string message) : base(message) {}
  }
}
