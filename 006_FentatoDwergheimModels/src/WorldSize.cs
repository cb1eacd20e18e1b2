/*
 * Three world size choices, where Big is an alias equal to Large.
 */
namespace Fentato.Dwergheim.Models;

public enum WorldSize {
	Small,
	Medium,
	Large,
	Big = Large
}
