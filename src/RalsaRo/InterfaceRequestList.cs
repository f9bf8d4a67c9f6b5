/*
 * Keeps a queue of interface requests as a singly linked list starting at the head field, and
 * drives that queue against one PELBEMEX interface object. Callers add requests with the insert
 * methods and call Process repeatedly. Whenever the interface reports idle mode, Process reads the
 * result of the head request, updates Diagnostics and runs the head's finish callback. It then
 * removes, requeues or retries that request and sends the new head. Only the head is ever sent, so
 * list order is send order, and disposing the list also disposes the interface given to the
 * constructor.
 */
using System.Windows.Forms;

namespace RalsaRo
{
    public class InterfaceRequestList : System.IDisposable
    {
        #region Declarations
        /// <summary>
        /// Head of the list, where null means the list is empty; each node links to the next
        /// through its next field, and the head is the request being sent or about to be sent.
        /// </summary>
        protected InterfaceRequest _FirstRequest;
        /// <summary>
        /// Interface whose mode and status Process and Status poll; Dispose disposes it and clears
        /// this reference.
        /// </summary>
        protected PelbemexInterface _pelbemex_interface;
        public InterfaceDiagnostics Diagnostics;
        /// <summary>
        /// While true, Process returns at once and nothing is sent; both insert methods set it back
        /// to false.
        /// </summary>
        protected bool _IsPaused;
        #endregion
        //
        //  Constructor/destructor
        //
        public InterfaceRequestList(PelbemexInterface pelbemex_interface)
        {
            _FirstRequest = null;
            _pelbemex_interface = pelbemex_interface;
            Diagnostics = new InterfaceDiagnostics();
            // Reset runs once here; afterwards, in this file, only Process changes the counters.
            Diagnostics.Reset();
        }
        //
        //
        //  insert functions
        //
        public void InsertAtEnd(InterfaceRequest request)
        {
            //
            //  Inserts the request block at the end of the linked list
            //
            request.next = null;
            if (_FirstRequest == null)
            {
                _FirstRequest = request;
            }
            else
            {
                // Only the head is stored, so each append walks the whole list to find the last
                // node.
                InterfaceRequest found = _FirstRequest;
                while (true)
                {
                    if (found.next == null)
                        break;
                    else
                        found = found.next;
                }
                found.next = request;
            }
            // Adding work always unpauses the list, so a paused queue resumes on the next Process
            // call.
            IsPaused = false;
            return;
        }
        public void InsertNext(InterfaceRequest request)
        {
            //
            //  Inserts the request block after the first request in the list
            //
            if (_FirstRequest == null)
            {
                request.next = null;
                _FirstRequest = request;
            }
            else
            {
                // Places the request second, so it is sent right after the head finishes, without
                // displacing the head that may be in progress on the interface.
                request.next = _FirstRequest.next;
                _FirstRequest.next = request;
            }
            IsPaused = false;
            return;
        }

        //
        //  remove function
        //
        public void RemoveRequest(InterfaceRequest request)
        {
            //
            //  removes the specified request from the linked list
            //
            if (_FirstRequest == null)
                return;
            // Removing the head only advances the head pointer; the removed node keeps its own
            // next link.
            if (_FirstRequest == request)
            {
                _FirstRequest = _FirstRequest.next;
                return;
            }
            InterfaceRequest found = _FirstRequest;
            while (true)
            {
                if (found.next == null)
                {
                    return;
                }
                // Matching is by reference, so a separate copy of a request with the same contents
                // is not found or removed.
                if (found.next == request)
                {
                    found.next = found.next.next;
                    return;
                }
                else
                {
                    found = found.next;
                }
            }

        }
        public void RemoveSlave(byte slave_to_remove)
        {
            //
            //  removes all requests for the specified slave from the linked list
            //
            if (_FirstRequest == null)
                return;
            InterfaceRequest found;
            found = _FirstRequest;
            InterfaceRequest last; //  used when deleting item in the middle of the list
            last = null;
            // Example: list A(slave 1), B(2), C(1), interface idle, slave 1 removed. A is unlinked
            // by moving the head to B while last stays null, B becomes last, then C is unlinked by
            // setting B.next to null.
            do
            {
                // The head stays while it is in progress on the interface, so its result is not
                // given to the next request.
                if ((found.slave == slave_to_remove) && !((found == _FirstRequest) && (_pelbemex_interface.GetMode() != Interface_Modes.M_MB_IDLE)))
                {
                    // last is still null only while every node examined so far has been removed,
                    // so the head pointer itself must move.
                    if (last == null)
                        _FirstRequest = found.next;
                    else
                        last.next = found.next;
                    found = found.next;
                }
                else
                {
                    last = found;
                    found = found.next;
                }
            } while (found != null);
        }
        public void Process()
        {
            //
            //  process the activities for the list
            //
            if (IsPaused) return;
            // An empty list has no result to check and nothing to send.
            if (_FirstRequest == null) return;
            //
            //  PELBEMEX interface is waiting for a request
            //  if the interface is running a request, check the status and see if the request has finished
            //
            if (_pelbemex_interface.GetMode() == Interface_Modes.M_MB_IDLE)              //  interface is waiting for a request
            {
                // An R_MB_IDLE status means no request has completed yet, so the head is sent
                // without any result handling.
                if (_pelbemex_interface.GetStatus() == Interface_Returns.R_MB_IDLE)                   // no previous requests, just send a request without checking for happy
                {
                    if (!IsPaused)
                        _pelbemex_interface.SendRequest(_FirstRequest);
                }
                else
                {
                    //
                    //  check status of the request that was just run
                    //
                    if (_pelbemex_interface.GetStatus() == Interface_Returns.R_MB_OK)
                    {
                        // A success clears the head's attempt count, so below it is either removed
                        // or, if repeating, requeued.
                        Diagnostics.GoodCommCount++;
                        Diagnostics.BadInARowCount = 0;
                        _FirstRequest.attempt = 0;
                    }
                    else
                    {
                        //
                        //  there was a problem, update the diagnostics
                        //
                        Diagnostics.BadCommCount++;
                        Diagnostics.BadInARowCount++;
                        // attempt counts failures of this head and stops at 10; any value of 1 or
                        // more picks one of the retry branches below.
                        if (_FirstRequest.attempt < 10)
                            _FirstRequest.attempt++;
                        // BadInARowMax keeps the longest run of consecutive failures seen.
                        if (Diagnostics.BadInARowCount > Diagnostics.BadInARowMax) Diagnostics.BadInARowMax = Diagnostics.BadInARowCount;
                        if (_pelbemex_interface.GetStatus() == Interface_Returns.R_MB_TO)
                            Diagnostics.TimeoutCount++;
                        else if (_pelbemex_interface.GetStatus() == Interface_Returns.R_MB_MM)
                            Diagnostics.ReplyMismatchCount++;
                        else if (_pelbemex_interface.GetStatus() == Interface_Returns.R_MB_CRC)
                            Diagnostics.CRCMismatchCount++;
                        else if (_pelbemex_interface.GetStatus() == Interface_Returns.R_MB_EX)
                        {
                            Diagnostics.ExceptionCount++;
                            // The exception code is read only for an exception status; codes other
                            // than these four raise only ExceptionCount.
                            Interface_Exception_Codes code = _pelbemex_interface.GetExceptionCode();
                            if (code == Interface_Exception_Codes.IllegalFunction)
                                Diagnostics.IllegalFunctionCount++;
                            else if (code == Interface_Exception_Codes.IllegalDataAddress)
                                Diagnostics.IllegalDataAddressCount++;
                            else if (code == Interface_Exception_Codes.IllegalDataValue)
                                Diagnostics.IllegalDataValueCount++;
                            else if (code == Interface_Exception_Codes.SlaveFailure)
                                Diagnostics.SlaveFailureCount++;
                        }
                        else
                            Diagnostics.UnknownErrorCount++;
                    }
                    //
                    //  call the finish routine if specified
                    //
                    uint status = 0;
                    // A nonzero return from the callback removes the request whatever the result;
                    // without a callback, status stays 0.
                    if (_FirstRequest.onfinish != null)
                        status = _FirstRequest.onfinish(0);
                    //
                    //  check for remove or repeat
                    //
                    if ((status != 0) || (!(_FirstRequest.repeat) && (_pelbemex_interface.GetStatus() == Interface_Returns.R_MB_OK)))
                    {
                        // Taken when the callback asked for removal, or when a request without
                        // repeat succeeded.
                        RemoveRequest(_FirstRequest);
                    }
                    else if (_FirstRequest.attempt == 1)
                    {
                        //
                        //  first failed attempt, resend the request right after the current one
                        //
                        InterfaceRequest temp_request = new InterfaceRequest(_FirstRequest);
                        // The copy sits right behind the head, so once the head is removed the
                        // copy becomes the new head and is sent at the end of this call.
                        InsertNext(temp_request);
                        RemoveRequest(_FirstRequest);
                    }
                    else if (_FirstRequest.attempt > 1)
                    {
                        InterfaceRequest temp_request = new InterfaceRequest(_FirstRequest);
                        // From the second failure on, the copy goes to the back, so every other
                        // queued request runs before it is retried.
                        InsertAtEnd(temp_request);
                        RemoveRequest(_FirstRequest);
                    }
                    else if (_FirstRequest.repeat)  //  need to repeat good transactions that are supposed to repeat
                    {
                        InterfaceRequest temp_request = new InterfaceRequest(_FirstRequest);
                        // A repeating request that succeeded is queued again at the back with its
                        // attempt count cleared.
                        temp_request.attempt = 0;
                        InsertAtEnd(temp_request);
                        RemoveRequest(_FirstRequest);
                    }
                    else
                    {
                        RemoveRequest(_FirstRequest);
                    }

                    //
                    //  send next request if there is one
                    //
                    if ((_FirstRequest != null) && !IsPaused)
                        _pelbemex_interface.SendRequest(_FirstRequest);
                }
            }
        }
        /// <summary>
        /// Counts nodes by walking next links from the head; a head with two followers gives 3.
        /// </summary>
        public int SizeOfList()
        {
            if (_FirstRequest == null)
                return 0;
            InterfaceRequest found;
            int count = 1;
            found = _FirstRequest;
            do
            {
                if (found.next == null)
                    return count;
                count++;
                found = found.next;
            } while (true);
        }

        public void PrintList()
        {
        }
        /// <summary>
        /// Moves the head forward until it is null, so the list no longer holds any node, while
        /// each node keeps its own next link.
        /// </summary>
        public void ClearList()
        {
            if (_FirstRequest == null)
                return;
            do
            {
                _FirstRequest = _FirstRequest.next;
            } while (_FirstRequest != null);
        }

        /// <summary>
        /// Reports the interface state rather than the list's: any non-idle mode is busy, otherwise
        /// the last status is mapped, and unlisted values give StatusUnknown.
        /// </summary>
        public Interface_Status Status()
        {
            if (_pelbemex_interface.GetMode() != Interface_Modes.M_MB_IDLE)
                return Interface_Status.StatusBusy;
            if (_pelbemex_interface.GetStatus() == Interface_Returns.R_MB_IDLE)
                return Interface_Status.StatusIdle;
            if (_pelbemex_interface.GetStatus() == Interface_Returns.R_MB_OK)
                return Interface_Status.StatusOK;
            else if (_pelbemex_interface.GetStatus() == Interface_Returns.R_MB_TO)
                return Interface_Status.StatusTimeout;
            else if (_pelbemex_interface.GetStatus() == Interface_Returns.R_MB_MM)
                return Interface_Status.StatusMismatch;
            else if (_pelbemex_interface.GetStatus() == Interface_Returns.R_MB_CRC)
                return Interface_Status.StatusCRCError;
            else if (_pelbemex_interface.GetStatus() == Interface_Returns.R_MB_EX)
                return Interface_Status.StatusException;
            else
                return Interface_Status.StatusUnknown;
        }

        /// <summary>
        /// Failure count of the head request; the list must not be empty, or reading the null head
        /// throws a NullReferenceException.
        /// </summary>
        public int FailCount()
        {
            return _FirstRequest.attempt;
        }

        public bool IsPaused { get => _IsPaused; set => _IsPaused = value; }

        #region Destructors
        /// <summary>
        /// Set by the first Dispose, so later calls, including the one from the finalizer, do
        /// nothing.
        /// </summary>
        private bool disposedValue = false;        // To detect redundant calls

        protected virtual void Dispose(bool disposing)
        {
            if (!disposedValue)
            {
                // The list is cleared only on an explicit Dispose, while the interface is disposed
                // and released on both paths.
                if (disposing)
                {
                    ClearList();
                }

                _pelbemex_interface.Dispose();
                _pelbemex_interface = null;

                disposedValue = true;
            }
        }

        ~InterfaceRequestList()
        {
            // Runs only when the object is finalized without Dispose having been called.
            Dispose(false);
        }

        // This code added to correctly implement the disposable pattern.
        public void Dispose()
        {
            Dispose(true);
            // Cleanup is done, so the finalizer is not needed.
            System.GC.SuppressFinalize(this);
        }
        #endregion
    }
}
