/*
 * A fixed list of strings treated as too easy to guess as a PIN. It covers repeated digits,
 * ascending and descending digit runs, keypad and repeated-group patterns, and common
 * password-style words. Lengths run from 6 to 10 characters.
 */
namespace SSHManWeb.Shared.Models;

public static class IdentityBlockedPins
{
    /// <summary>
    /// Entries include letters as well as digits, so a check against this list is not limited to
    /// numeric PINs. Every entry is lowercase, so a case-sensitive lookup would not match a variant
    /// such as "Password".
    /// </summary>
    public static readonly List<string> Defaults =
    [
        // Repeated digits
        "000000", "111111", "222222", "333333", "444444", "555555", "666666", "777777", "888888", "999999",
        "0000000", "1111111", "2222222", "3333333", "4444444", "5555555", "6666666", "7777777", "8888888", "9999999",
        "00000000", "11111111", "22222222", "33333333", "44444444", "55555555", "66666666", "77777777", "88888888", "99999999",

        // Sequential
        "012345", "123456", "234567", "345678", "456789",
        "0123456", "1234567", "2345678", "3456789",
        "01234567", "12345678", "23456789",
        "987654", "876543", "765432", "654321", "543210",
        "9876543", "8765432", "7654321", "6543210",
        "98765432", "87654321", "76543210",
        "123456789", "1234567890",

        // Near-keypad patterns
        "121212", "232323", "454545", "565656", "787878", "898989",
        "12121212", "101010", "10101010", "131313",
        "123123", "12341234", "112233", "11223344", "111222", "123321", "12344321",
        "147258", "258369", "147852", "159753", "159357", "789456", "456123", "963852",
        "741852", "123654", "123789",

        // Common repeated-group patterns
        "696969", "007007", "420420", "520520", "5201314", "102030", "100200", "112358", "314159",

        // Common password-derived PINs
        "password", "passw0rd", "p@ssw0rd", "pass1234", "qwerty", "qwerty1", "qwerty12",
        "qwer1234", "asdfgh", "asdf1234", "zxcvbn", "zxcv1234", "1q2w3e", "1q2w3e4r",
        "q1w2e3r4", "1qaz2wsx", "abc123", "abcd1234", "a1b2c3", "a1b2c3d4", "abcdef",
        "iloveyou", "letmein1", "welcome1", "changeme", "admin123"
    ];
}
