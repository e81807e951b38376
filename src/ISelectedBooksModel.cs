using System;

using Talrotro.OfficeTools.DataModel;

namespace Talrotro.OfficeTools.TSAPIWizard
{
    /// <summary>
    /// Ordered list of chosen books that raises Changed when edited.
    /// </summary>
    public interface ISelectedBooksModel : IReorder
    {
        event EventHandler Changed;

        /// <summary>
        /// This method returns the currently selected books as a string[].
        /// </summary>
        string[] Books { get; }

        /// <summary>
        /// This method adds a book to the model.
        /// </summary>
        /// <param name="book">The book to add.</param>
        void Add(string book);

        /// <summary>
        /// This method removes the specified books from the model.
        /// </summary>
        /// <param name="books">The books to remove.</param>
        void RemoveAll(string[] books);

        /// <summary>
        /// This method removes the specified book from the model.
        /// </summary>
        /// <param name="book">The book to remove.</param>
        void Remove(string book);
    }
}
