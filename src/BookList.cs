/*
 * Keeps an ordered list of book names and raises Changed after every editing call, whether or not
 * the call altered anything, so subscribers can refresh after any edit. Readers get the names
 * through Books, which returns a fresh array each time.
 */
using System;
using System.Collections.Generic;
using Talrotro.OfficeTools.DataModel;

namespace Talrotro.OfficeTools.TSAPIWizard
{
    public class BookList : ISelectedBooksModel, IReorder
    {
        /// <summary>
        /// The given names are copied into a new list, so with no arguments the list starts empty.
        /// </summary>
        public BookList( params string[] books )
        {
            _books = new List<string>( books );
        }
        /// <summary>Occurs when an operation modifies the contents of the book list..</summary>
        public event EventHandler Changed;

        public string[] Books { get { return _books.ToArray(); } }

        public void Add( string book )
        {
            _books.Add( book );
            OnChanged();
        }

        public void Clear()
        {
            _books.Clear();
            OnChanged();
        }

        public int Count()
        {
            return Books.Length;
        }

        public bool Contains( string book )
        {
            return _books.Contains( book );
        }

        /// <summary>
        /// Each name drops only its first occurrence, and names not in the list are skipped.
        /// Changed fires once, after the loop.
        /// </summary>
        public void RemoveAll( string[] books )
        {
            for( var i = 0; i < books.Length; i++ )
                _books.Remove( books [i] );
            OnChanged();
        }

        public void Remove( string book )
        {
            _books.Remove( book );
            OnChanged();
        }

        /// <summary>
        /// The target index counts after the removal: [A,B,C] with Reorder(0,2) removes A to give
        /// [B,C], then inserts it at 2 to give [B,C,A].
        /// </summary>
        public void Reorder( int sourceIndex, int targetIndex )
        {
            var book = _books [sourceIndex];
            _books.RemoveAt( sourceIndex );
            _books.Insert( targetIndex, book );
            OnChanged();
        }

        void OnChanged()
        {
            if( Changed != null )
                Changed( this, new EventArgs() );
        }

        private readonly List<string> _books;
    }
}
