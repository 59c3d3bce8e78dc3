// Stand-in for the handle types of the Windows LDAP client library (wldap32). Opaque: the library
// hands them out and takes them back, and nothing in AuxNet opens a directory session.
internal struct ldap { }
internal struct ldapmsg { }
internal struct ldapmodW { }
internal struct berelement { }
internal struct l_timeval { }
